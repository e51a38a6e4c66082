// Stand-in for TouchScript's tap, transform and pinned transform gestures: the host's tap, drag,
// pinch, turn and release calls stand for the fingers.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace TouchScript.Gestures
{
    public class GestureStateChangeEventArgs : EventArgs {}

    public class TapGesture : MonoBehaviour
    {
        public event EventHandler<EventArgs> Tapped;
        public void tap() => Tapped?.Invoke(this, EventArgs.Empty);
    }
}

namespace TouchScript.Gestures.TransformGestures
{
    public abstract class TransformGestureBase : MonoBehaviour
    {
        public event EventHandler<EventArgs> TransformStarted, TransformCompleted, Cancelled;
        public event EventHandler<GestureStateChangeEventArgs> StateChanged;
        public List<int> ActivePointers { get; } = new List<int>();

        protected void step(int fingers, Action move)
        {
            bool start = ActivePointers.Count == 0;
            ActivePointers.Clear();
            for (int i = 0; i < fingers; i++) ActivePointers.Add(i);
            move();
            if (start) TransformStarted?.Invoke(this, EventArgs.Empty);
            StateChanged?.Invoke(this, new GestureStateChangeEventArgs());
        }

        void end(EventHandler<EventArgs> e)
        {
            if (ActivePointers.Count == 0) return;
            ActivePointers.Clear();
            e?.Invoke(this, EventArgs.Empty);
        }

        public void release() => end(TransformCompleted);
        public void Cancel() => end(Cancelled);
        public void Cancel(bool retainPointers, bool redispatchPointers) => Cancel();
    }

    public class TransformGesture : TransformGestureBase
    {
        public void drag(float dx, float dy) => step(1, () => transform.position += new Vector3(dx, dy, 0));

        public void pinch(float factor) => step(2, () =>
        {
            Vector3 s = transform.localScale;
            transform.localScale = new Vector3(s.x * factor, s.y * factor, s.z);
        });
    }

    public class PinnedTransformGesture : TransformGestureBase
    {
        public float DeltaRotation { get; private set; }

        public void turn(float deg) => step(1, () =>
        {
            DeltaRotation = deg;
            Vector3 e = transform.eulerAngles;
            transform.eulerAngles = new Vector3(e.x, e.y, e.z + deg);
        });
    }
}
