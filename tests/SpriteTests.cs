/*
 * Checks SpriteManager: the Title scene's placeholder sheet is looked up by sprite name, and image
 * files under UserImage are loaded from a temporary working folder. Sheet text files cut their
 * image into named rects, with y flipped and offsets turned into pivots. Malformed lines are
 * skipped, and a repeated name keeps the first image loaded and logs an error.
 */
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using Shooting;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class SpriteTests
    {
        [Fact]
        public void TheTitleSceneLoadsThePlaceholderSheetByName()
        {
            Game.Start();
            Engine.LoadScene("Title");
            var spark = SpriteManager.Instance.GetSprite("Master Spark");
            Assert.Equal("Master Spark", spark.name);
            // Placeholder sprites are 32 pixels wide.
            Assert.Equal(32, spark.textureRect.width);
            Assert.NotNull(SpriteManager.Instance.GetSprite("bmBullet14_13"));
            Assert.NotNull(SpriteManager.Instance.GetSprite("BossFrenio-24"));
            // An unknown name throws rather than returning null, so callers must use names that
            // exist.
            Assert.Throws<KeyNotFoundException>(() => SpriteManager.Instance.GetSprite("NoSuchSprite"));
        }

        [Fact]
        public void SheetsFlipYAndTurnOffsetsIntoPivotsAndTheFirstNameLoadedWins()
        {
            var log = Game.Start();
            var dir = Path.Combine(Path.GetTempPath(), "sprites-" + System.Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(dir, "UserImage", "Sub"));
            // Changing the working directory makes the manager read this test's UserImage folder.
            Directory.SetCurrentDirectory(dir);
            new Bitmap(64, 256).Save("UserImage/Sheet.png");
            // The first line gives a 16 by 16 rect at x 0, y 32 with offsets 4 and -4; the second
            // has too few fields.
            File.WriteAllText("UserImage/Sheet.txt", "a\t0\t32\t16\t16\t4\t-4\nshort\t1\t2\n");
            new Bitmap(10, 20).Save("UserImage/Plain.bmp");
            new Bitmap(8, 8).Save("UserImage/Sub/Plain.png");

            var manager = new GameObject("Sprites").AddComponent<SpriteManager>();
            var a = manager.GetSprite("a");
            // On the 256-pixel-high sheet, y 32 counted from the top becomes 256 - 32 - 16 = 208
            // from the bottom.
            Assert.Equal(new Rect(0, 208, 16, 16), a.rect);
            Assert.Equal(12f, a.pivot.x);
            // The pivot is the centre moved by the offsets: 8 + 4 = 12 in x, and 8 - (-4) = 12 in
            // y, with y flipped.
            Assert.Equal(12f, a.pivot.y);
            Assert.False(manager.SpriteDic.ContainsKey("short"));
            // A sheet image with a text file is only cut, not also registered under its own name.
            Assert.False(manager.SpriteDic.ContainsKey("Sheet"));
            // The top-level Plain.bmp, 20 high, is kept, and the 8-pixel Sub/Plain.png is reported
            // as a duplicate.
            Assert.Equal(20, manager.GetSprite("Plain").rect.height);
            Assert.Contains("error: Duplicated texture loaded.Plain: 加载重复项", log);
        }
    }
}
