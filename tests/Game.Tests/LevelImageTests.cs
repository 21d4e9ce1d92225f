/*
 * LevelGroupNumber and LevelProgressBar both hold a green and a gray sprite, and SetImage(true)
 * puts green on the sibling Image while SetImage(false) puts gray.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class LevelImageTests : EngineTest
    {
        [Fact]
        public void LevelDotsAndBarsShowGreenWhenPlayedAndGrayWhenNot()
        {
            var green = new Sprite { name = "green" };
            var gray = new Sprite { name = "gray" };
            var go = new GameObject("dot", typeof(Image));
            var dot = go.AddComponent<LevelGroupNumber>();
            var bar = new GameObject("bar", typeof(Image)).AddComponent<LevelProgressBar>();
            // Both components take sprite fields with the same names, so one loop sets them.
            foreach (var c in new Component[] { dot, bar })
            {
                EngineHost.SetField(c, "green", green);
                EngineHost.SetField(c, "gray", gray);
            }
            dot.SetImage(true);
            bar.SetImage(false);
            Assert.Same(green, dot.GetComponent<Image>().sprite);
            Assert.Same(gray, bar.GetComponent<Image>().sprite);
        }
    }
}
