using UnityEngine;
using VELMELIX.Entity.Environment.LevelEnd;
using Xunit;

namespace Game.Tests
{
    public class LevelEndTests : EngineTest
    {
        [Fact]
        public void EndStageAreaColoursItsMaterialAndPlaysItsAnimations()
        {
            var area = new GameObject("area", typeof(MeshRenderer));
            area.GetComponent<Renderer>().sharedMaterials = new[] { new Material(), new Material() };
            var anim = new GameObject("anim").AddComponent<Animation>();
            anim.gameObject.SetActive(false);
            var changer = area.AddComponent<EndStageAreaChanger>();
            EngineHost.SetField(changer, "materialIndex", 1);
            EngineHost.SetField(changer, "anims", new[] { anim });
            changer.ChangeColor(Color.red);
            Assert.Equal(Color.red, area.GetComponent<Renderer>().materials[1].GetColor("_Color"));
            Assert.NotEqual(Color.red, area.GetComponent<Renderer>().materials[0].GetColor("_Color"));
            Assert.True(anim.gameObject.activeSelf);
            Assert.True(anim.isPlaying);
        }
    }
}
