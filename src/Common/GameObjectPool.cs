/*
 * Reuses copies of one prefab, all parented under this object, through a stack filled with
 * inactive copies in Awake. Get pops and activates a copy, or instantiates a new one when the
 * stack is empty. Return reparents and deactivates the object, then keeps it only while the stack
 * holds fewer than minPoolSize and destroys it otherwise.
 */
using System.Collections.Generic;
using UnityEngine;

namespace PritaVo.Common
{
    public class GameObjectPool : MonoBehaviour
    {
        [SerializeField] private int initialPoolSize;
        [SerializeField] private int minPoolSize;
        [SerializeField] private GameObject prefab;
        
        private readonly Stack<GameObject> _pool = new();
    
        
        private void Awake()
        {
            for (var i = 0; i < initialPoolSize; i++)
            {
                var newValue = Instantiate(prefab, transform);
                newValue.SetActive(false);
                _pool.Push(newValue);
            }
        }
    
        public GameObject Get()
        {
            if (_pool.TryPop(out var gameObject))
            {
                gameObject.SetActive(true);
                return gameObject;
            }
    
            return Instantiate(prefab, transform);
        }
    
        public void Return(GameObject go)
        {
            go.transform.SetParent(transform);
            go.SetActive(false);
    
            // With minPoolSize 3, a return onto two stacked objects is kept, and a return onto
            // three is destroyed.
            if (_pool.Count < minPoolSize)
            {
                _pool.Push(go);
            }
            else
            {
                Destroy(go);
            }
        }
    }
}
