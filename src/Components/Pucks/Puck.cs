/*
 * A puck with a kind number and a link to its home PuckPile; MoveTo glides it to a local position
 * and cancels any glide already running.
 */
using UnityEngine;

namespace PritaVo.Components.Pucks
{
    public class Puck : MonoBehaviour
    {
        [SerializeField] 
        private int kind;

        private Coroutine _routine;
        public int Kind => kind;
        
        public PuckPile Pile { get; set; }
        
        public void MoveTo(Vector3 localTarget)
        {
            if (_routine != null) StopCoroutine(_routine);
            _routine = StartCoroutine(Routine_MoveTo(localTarget));
        }
        
        private System.Collections.IEnumerator Routine_MoveTo(Vector3 localTarget)
        {
            float time = 0;
            while (time < 1)
            {
                time += Time.deltaTime * 2;
                // Lerps from the current position with a growing factor, so the puck covers most
                // of the gap early, and the factor reaches 1 after about half a second.
                transform.localPosition = Vector3.Lerp(transform.localPosition, localTarget, time);
                yield return null;
            }
            transform.localPosition = localTarget;
        }
    }
}
