/*
 * Checks small UI behaviour scripts frame by frame with Game.Run. ImageFade steps alpha while
 * keeping the colour, Twinkle alternates black and white and then pulses while selected, and Flip
 * turns once and ignores calls before its first frame. The gamepad labels show the first pad and
 * the configured type, StageCellCtrl pulses its own material copy, and EventTriggerHandler adds a
 * logging click entry. MenuMusicRoomItem sizes its sprite and runs a task after a delay, and
 * FindEventCam picks the canvas camera.
 */
using Shooting;
using Shooting.Menu;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class UiScriptTests
    {
        [Fact]
        public void ImageFadeStepsAlphaEachFrameToItsEndAndKeepsTheColour()
        {
            Game.Start();
            var image = new GameObject("BG", typeof(Image)).GetComponent<Image>();
            image.color = new Color(0.2f, 0.4f, 0.6f, 1);
            var fade = image.gameObject.AddComponent<ImageFade>();
            Game.Run(21);
            // After 21 frames alpha has passed below 0.5, and on frame 22 it rests at exactly 0.5.
            Assert.True(image.color.a < 0.5f);
            Game.Run(1);
            // Only alpha changes; red, green and blue stay as set.
            Assert.Equal(new Color(0.2f, 0.4f, 0.6f, 0.5f), image.color);
            fade.StartFadeOut();
            Game.Run(30);
            // Thirty frames are enough for the fade out to reach exactly 0.
            Assert.Equal(0f, image.color.a);
        }

        [Fact]
        public void TwinkleAlternatesEveryTwoFramesThenPulsesWhileSelected()
        {
            Game.Start();
            var twinkle = new GameObject("Item", typeof(Image), typeof(Twinkle)).GetComponent<Twinkle>();
            var image = twinkle.GetComponent<Image>();
            // One frame runs first, so StartTwinkle is called after the component's first frame.
            Game.Run(1);
            twinkle.StartTwinkle();
            Game.Run(1);
            Assert.Equal(Color.black, image.color);
            Game.Run(2);
            // The colour alternates every two frames between black and white.
            Assert.Equal(Color.white, image.color);
            Game.Run(17);
            // After 17 more frames it has stopped on white.
            Assert.Equal(Color.white, image.color);
            twinkle.MenuSelected = true;
            Game.Run(1);
            // While selected, the colour moves away from white.
            Assert.NotEqual(Color.white, image.color);
        }

        [Fact]
        public void FlipTurnsOnceAroundAndIgnoresCallsBeforeItsFirstFrame()
        {
            Game.Start();
            var flip = new GameObject("Item", typeof(Flip)).GetComponent<Flip>();
            flip.StartFlip();
            Game.Run(1);
            // The call made before the first frame had no effect.
            Assert.Equal(0f, flip.transform.localEulerAngles.x);
            flip.StartFlip();
            Game.Run(3);
            // Three frames give 108 degrees, 36 degrees a frame.
            Assert.Equal(108f, flip.transform.localEulerAngles.x, 3);
            Game.Run(8);
            // At 36 degrees a frame, a full turn takes ten frames, so eight more complete it and
            // the angle rests at 0.
            Assert.Equal(0f, flip.transform.localEulerAngles.x);
        }

        [Fact]
        public void PadLabelsShowTheFirstPadAndTheConfiguredType()
        {
            Game.Start();
            var name = new GameObject("PadName", typeof(TextMeshProUGUI), typeof(GamePadName)).GetComponent<TextMeshProUGUI>();
            var type = new GameObject("PadType", typeof(TextMeshProUGUI), typeof(GamePadType)).GetComponent<TextMeshProUGUI>();
            GlobalDataPackage.SettingData.JosStickMap.Type = JoyStickType.Xbox;
            Input.JoystickNames = new[] { "Pad A", "Pad B" };
            Game.Run(1);
            Input.JoystickNames = new string[0];
            // The pad list is emptied before a second frame runs.
            Game.Run(1);
            // The label keeps the first pad's name after the list empties.
            Assert.Equal("Pad A", name.text);
            Assert.Equal("Xbox", type.text);
        }

        [Fact]
        public void StageCellPulsesOnItsOwnMaterialCopy()
        {
            Game.Start();
            var go = new GameObject("Cell", typeof(MeshRenderer));
            // This material is fetched before the cell component exists.
            var shared = go.GetComponent<MeshRenderer>().material;
            var cell = go.AddComponent<StageCellCtrl>();
            cell.ColorLocked = Color.black;
            cell.ColorChallangeable = Color.white;
            cell.State = StageCellCtrl.StageState.Challangeable;
            Game.Run(45);
            var mine = go.GetComponent<MeshRenderer>().material;
            // The cell works on its own material, a different object from the one fetched earlier.
            Assert.NotSame(shared, mine);
            Assert.Equal(Color.white, shared.color);
            // After 45 frames the pulse between black and white is halfway, red 0.5.
            Assert.Equal(0.5f, mine.color.r, 3);
            cell.State = StageCellCtrl.StageState.Locked;
            Game.Run(1);
            // Locking sets the locked colour at once, with no pulse.
            Assert.Equal(Color.black, mine.color);
        }

        [Fact]
        public void EventTriggerHandlerAddsAClickEntryThatLogs()
        {
            var log = Game.Start();
            var go = new GameObject("Button", typeof(Button), typeof(EventTriggerHandler));
            Game.Run(1);
            // One frame lets the handler add exactly one trigger entry.
            var entry = Assert.Single(go.GetComponent<EventTrigger>().triggers);
            Assert.Equal(EventTriggerType.PointerClick, entry.eventID);
            entry.callback.Invoke(new BaseEventData(EventSystem.current));
            // Invoking the entry's callback writes the log line.
            Assert.Contains("log: Button Clicked. EventTrigger..", log);
        }

        [Fact]
        public void MusicRoomItemShowsItsSpriteAtNativeSizeAndRunsItsTask18FramesLater()
        {
            Game.Start();
            Engine.LoadScene("Title");
            var item = new GameObject("Item", typeof(RectTransform), typeof(MenuMusicRoomItem)).GetComponent<MenuMusicRoomItem>();
            item.ItemImg = item.gameObject.AddComponent<Image>();
            item.SetTexture("BGM_Name_1");
            Assert.Equal("BGM_Name_1", item.ItemImg.sprite.name);
            // The size is set to the sprite's native size, which is 32 by 32 for placeholder
            // sprites.
            Assert.Equal(new Vector2(32, 32), ((RectTransform)item.transform).sizeDelta);
            int runs = 0;
            item.Task = () => runs++;
            // The task does not run on any of the first 17 frames and runs once on frame 18.
            item.WaitToDoTask();
            Game.Run(17);
            Assert.Equal(0, runs);
            Game.Run(1);
            Assert.Equal(1, runs);
        }

        [Fact]
        public void CanvasTakesTheInterfaceCameraOrElseTheLastCamera()
        {
            Game.Start();
            var other = new GameObject("Main", typeof(Camera)).GetComponent<Camera>();
            var ui = new GameObject("CameraInterface", typeof(Camera)).GetComponent<Camera>();
            // A canvas with FindEventCam takes the camera named CameraInterface when one exists.
            Assert.Same(ui, new GameObject("Canvas", typeof(Canvas), typeof(FindEventCam)).GetComponent<Canvas>().worldCamera);
            Object.Destroy(ui.gameObject);
            // One frame passes so the destroyed camera is gone before the next canvas looks.
            Game.Run(1);
            Assert.Same(other, new GameObject("Canvas", typeof(Canvas), typeof(FindEventCam)).GetComponent<Canvas>().worldCamera);
        }
    }
}
