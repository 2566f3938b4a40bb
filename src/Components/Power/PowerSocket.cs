/*
 * A binary signal whose value mirrors the connected cable's source: setting Connector moves the
 * change subscription to the new source and re-evaluates at once, so the socket reads false
 * whenever nothing is connected.
 */
using PritaVo.Logic.Binary;
using UnityEngine;

namespace PritaVo.Components.Power
{
    public class PowerSocket : BinarySignal
    {
        [SerializeField]
        private Vector3 socketPosition;

        [SerializeField]
        private Vector3 socketHoverPosition;

        private Signal<bool> _connector;

        /// <summary>
        /// Serialized points are in the socket's local space and converted to world space on each
        /// read, so they follow the socket.
        /// </summary>
        public Vector3 SocketPosition => transform.localToWorldMatrix.MultiplyPoint(socketPosition);
        public Vector3 SocketHoverPosition => transform.localToWorldMatrix.MultiplyPoint(socketHoverPosition);

        public bool IsConnected => Connector != null;

        public Signal<bool> Connector
        {
            get => _connector;
            set
            {
                // Reassigning the same connector does nothing, which avoids a double subscription.
                if (_connector == value) return;

                if (_connector != null) _connector.OnChanged -= Signal_OnChanged;
                _connector = value;
                if (_connector != null) _connector.OnChanged += Signal_OnChanged;

                Signal_OnChanged();
            }
        }

        public void Signal_OnChanged()
        {
            // True only when a connector exists and its value is true.
            Set(Connector && Connector.Value);
        }

        private void OnDrawGizmosSelected()
        {
            Gizmos.color = Color.green;
            Gizmos.DrawSphere(SocketPosition, 0.01f);
        }
    }
}
