/*
 * Each frame scales every listed material's emission by a slow sine of time, a period of about
 * 12.6 seconds, using the material's base color.
 */
using System.Collections.Generic;
using UnityEngine;

namespace PritaVo.Components
{
    public class BulbMaterialBlinker : MonoBehaviour
    {
        public List<Material> materials = new List<Material>();
        private static readonly int EmissionColor = Shader.PropertyToID("_EmissionColor");

        private void Update()
        {
            materials.ForEach(
                material => material.SetColor(
                    EmissionColor, material.color * Mathf.Sin(Time.time * 0.5f)));
        }
    }
}
