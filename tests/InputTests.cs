/*
 * Checks that held keys become the game's per-frame key flags, both from a parsed key script run
 * frame by frame and from a gamepad script run by the host.
 */
using Host;
using Shooting;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class InputTests
    {
        [Fact]
        public void KeysHeldInTheKeyScriptSetTheMatchingFlags()
        {
            Game.Start();
            Engine.LoadScene("Title");
            // Each script line is a frame and the keys held on it. Frame 3 has no line, so
            // HeldOn(3) holds nothing and every flag must be clear.
            var script = KeyScript.Parse("1 LeftArrow UpArrow Z X C Escape R Equals\n2 RightArrow DownArrow LeftShift LeftControl\n");

            Engine.RunFrame(script.HeldOn(1));
            var k = GlobalDataPackage.KClass;
            Assert.True(k.ArrowLeft && k.ArrowUp && k.Key_Z && k.Key_X && k.Key_C && k.Key_ESC && k.Key_R && k.Key_plus);
            Assert.False(k.ArrowRight || k.ArrowDown || k.Key_Shift || k.Key_Ctrl || k.Key_minus);

            // Skip doubles as plus and Slow as minus.
            Engine.RunFrame(script.HeldOn(2));
            k = GlobalDataPackage.KClass;
            Assert.True(k.ArrowRight && k.ArrowDown && k.Key_Shift && k.Key_Ctrl && k.Key_plus && k.Key_minus);
            Assert.False(k.ArrowLeft || k.ArrowUp || k.Key_Z || k.Key_R);

            Engine.RunFrame(script.HeldOn(3));
            Assert.Equal(default(KeyData), GlobalDataPackage.KClass);
        }

        [Fact]
        public void APadsButtonShootsAndLosingThePadPausesTheStageOnceUntilContinue()
        {
            var log = Game.Host("Section A", "A-1", "1 pad Pad1\n20-30 JoystickButton3\n100 pad -\n160 Z\n", 200);
            Input.JoystickNames = new string[0];
            // Button 3, held from frame 20, is read as Key_Z on that same frame.
            Assert.Contains("[20] input: Key_Z", log);
            // Only one pause sound is expected: losing the pad at frame 100 pauses the stage, and
            // Z at 160 continues it.
            Assert.Single(log, l => l.EndsWith("sound: se_pause"));
            Assert.False(GlobalDataPackage.OnPause);
        }
    }
}
