/*
 * Outputs true only when, in every row and every column of a puck table, the number of top pucks
 * of kindA equals the number of kindB. The slots are read as one flat row-major sequence with
 * table.Size.x slots per row. Rows are cut from it in chunks, and columns are gathered by index
 * modulo the width. Any ecosystem change reruns the whole check.
 */
using System.Collections.Generic;
using PritaVo.Components.Pucks;
using UnityEngine;

namespace PritaVo.Logic.Binary
{
    public class HasPuckTableEqualColumnsAndRowsSignal : BinarySignal
    {
        [SerializeField]
        private PuckTable table;
        
        [SerializeField]
        private int kindA;
        
        [SerializeField]
        private int kindB;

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
            // Rows are checked first and the first failing side returns at once, so columns are
            // split only when every row balances.
            if (!Validate(SplitToRows()))
            {
                Set(false);
                return;
            }

            if (!Validate(SplitToColumns()))
            {
                Set(false);
                return;
            }
                
            Set(true);
        }

        /// <summary>
        /// Each group scores +1 for each top puck of kindA and -1 for each of kindB, and empty
        /// slots are skipped. The first group with a nonzero score fails the check. If kindA equals
        /// kindB, both branches fire and every group scores 0.
        /// </summary>
        private bool Validate(IEnumerable<PuckSlot[]> groups)
        {
            foreach (var group in groups)
            {
                var checksum = 0;
                foreach (var slot in group)
                {
                    if (slot.TopPuck == null) continue;
                    
                    if (slot.TopPuck.Kind == kindA)
                    {
                        checksum++;
                    }
                    
                    if (slot.TopPuck.Kind == kindB)
                    {
                        checksum--;
                    }
                }

                if (checksum != 0)
                {
                    return false;
                }
            }
            

            return true;
        }

        private IEnumerable<PuckSlot[]> SplitToRows()
        {
            var row = new List<PuckSlot>();
            
            foreach (var slot in table.Slots)
            {
                row.Add(slot);
                if (row.Count == table.Size.x)
                {
                    yield return row.ToArray();
                    row.Clear();
                }
            }
            
            // The leftover partial row is yielded too. When the slot count is a multiple of Size.x
            // this row is empty, scores 0 and passes.
            yield return row.ToArray();
        }
        
        
        private IEnumerable<PuckSlot[]> SplitToColumns()
        {
            var columns = new List<List<PuckSlot>>();

            for (var i = 0; i < table.Size.x; i++)
            {
                columns.Add(new List<PuckSlot>());
            }

            var columnIndex = 0;
            foreach (var slot in table.Slots)
            {
                // Slot i lands in column i modulo Size.x. With width 3 and six slots, the columns
                // are {0,3}, {1,4} and {2,5}.
                columns[columnIndex].Add(slot);
                
                columnIndex++;
                if (columnIndex == table.Size.x)
                {
                    columnIndex = 0;
                }
            }

            foreach (var column in columns)
            {
                yield return column.ToArray();
            }
        }
    }
}
