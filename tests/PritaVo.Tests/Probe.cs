using PritaVo.Components;
using UnityEngine;
using Xunit;

namespace PritaVo.Tests
{
    public class Probe
    {
        [Fact]
        public void RigWorks()
        {
            ButtonInteractable button = null;
            var presses = 0;
            var rig = Rig.Load(r =>
            {
                var go = r.Make("Button", new Vector3(0, 0, -0.5f), null, typeof(BoxCollider), typeof(AudioSource), typeof(ButtonInteractable));
                button = Host.Set(go.GetComponent<ButtonInteractable>(), new { cooldown = 0.3f, audioSource = go.GetComponent<AudioSource>() });
            });
            button.OnPressed += () => presses++;
            rig.Click(button.transform.position);
            Assert.Equal(1, presses);
        }
    }
}
