/*
 * Outputs the number of table slots whose IsFull flag is set. It recounts every slot on each
 * change of the table's ecosystem and once when enabled, and an empty slot collection counts 0.
 */
using System.Linq;
using PritaVo.Components.Pucks;
using UnityEngine;

namespace PritaVo.Logic.Decimal
{
    public class CountTablePlacedPucksSignal : IntegerSignal
    {
        [SerializeField]
        private PuckTable table;

        private void OnEnable()
        {
            table.Ecosystem.OnChanged += OnEcosystemChanged;
            
            OnEcosystemChanged();
        }

        private void OnDisable()
        {
            table.Ecosystem.OnChanged -= OnEcosystemChanged;
        }

        private void OnEcosystemChanged()
        {
            Set(CountPlacedPucks());
        }

        private int CountPlacedPucks()
        {
            return table.Slots.Count(s => s.IsFull);
        }
    }
}
