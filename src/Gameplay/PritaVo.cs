/*
 * Drives progress across up to five levels. Once every assigned level is fulfilled, it applies the
 * next UnlockBehaviour row, and each level marked in that row unlocks its next condition. When no
 * rows remain, it finishes the game. Level events only set a dirty flag, and the check runs in
 * Update at most once per frame.
 */
using System.Linq;
using PritaVo.Logic.Binary;
using Sapo.DI.Runtime.Attributes;
using UnityEngine;

namespace PritaVo.Gameplay
{
    public class PritaVo : MonoBehaviour
    {
        [SerializeField]
        private Level level1;
        [SerializeField]
        private Level level2;
        [SerializeField]
        private Level level3;
        [SerializeField]
        private Level level4;
        [SerializeField]
        private Level level5;
        
        [CInject]
        private GameFinish _gameFinish;

        [SerializeField]
        private UnlockBehaviour[] unlockBehaviour = System.Array.Empty<UnlockBehaviour>();
        private int _currentUnlockBehaviour;
        private bool _dirty;
        
        [System.Serializable]
        private struct UnlockBehaviour
        {
            [SerializeField] 
            public bool level1UnlockCondition;
            [SerializeField]
            public bool level2UnlockCondition;
            [SerializeField]
            public bool level3UnlockCondition;
            [SerializeField]
            public bool level4UnlockCondition;
            [SerializeField]
            public bool level5UnlockCondition;
        }
        
        /// <summary>
        /// Unassigned level fields are left out, so a scene may use fewer than five.
        /// </summary>
        private System.Collections.Generic.IEnumerable<Level> Levels => new[]
            {
                level1, level2, level3, level4, level5
            }
            .Where(l => l != null);

        private void OnEnable()
        {
            foreach (var level in Levels)
                level.OnFulfilledAllConditions += OnLevelFulfilledAllConditions;
        }

        private void OnDisable()
        {
            foreach (var level in Levels)
                level.OnFulfilledAllConditions -= OnLevelFulfilledAllConditions;
        }

        private void Update()
        {
            if (!_dirty) return;
            _dirty = false;
            
            // All over an empty sequence is true, so with no levels assigned the first dirty frame
            // advances.
            if (!Levels.All(l => l.IsFulfilled)) return;
            if (_currentUnlockBehaviour >= unlockBehaviour.Length)
            {
                // With two rows, the third check that finds every level fulfilled reaches this
                // call.
                _gameFinish.FinishGame();
                return;
            }

            // Post-increment: the current row is read and the index moves past it.
            var behaviour = unlockBehaviour[_currentUnlockBehaviour++];
            // An unassigned level is skipped.
            if (behaviour.level1UnlockCondition) level1?.UnlockNewCondition();
            if (behaviour.level2UnlockCondition) level2?.UnlockNewCondition();
            if (behaviour.level3UnlockCondition) level3?.UnlockNewCondition();
            if (behaviour.level4UnlockCondition) level4?.UnlockNewCondition();
            if (behaviour.level5UnlockCondition) level5?.UnlockNewCondition();
            // Marks dirty again so the next frame re-checks; if the new conditions already hold,
            // the next row applies then.
            _dirty = true;
        }

        private void OnLevelFulfilledAllConditions() => _dirty = true;
    }
}
