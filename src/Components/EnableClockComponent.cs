/*
 * Each time this component is enabled it registers its clocks with the controller; AddClock skips
 * known clocks, so repeats add nothing.
 */
using PritaVo.Gameplay;
using PritaVo.Logic.Binary;
using UnityEngine;

namespace PritaVo.Components
{
    public class EnableClockComponent : MonoBehaviour
    {
        [SerializeField] 
        private Clock[] clocks;
        [SerializeField]
        private ButtonClockController controller;

        private void OnEnable()
        {
            foreach (var clock in clocks)
            {
                controller.AddClock(clock);    
            }
        }
    }
}
