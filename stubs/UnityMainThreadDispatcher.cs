// Stand-in for the UnityMainThreadDispatcher script (a scene object): queues actions from any
// thread and runs them, in order, in its Update on the main thread.
using System;
using System.Collections.Generic;
using UnityEngine;

public class UnityMainThreadDispatcher : MonoBehaviour {
    private static UnityMainThreadDispatcher instance;

    private Queue<Action> queue = new Queue<Action>();

    public static UnityMainThreadDispatcher Instance() {
        return instance;
    }

    private void Awake() {
        instance = this;
    }

    public void Enqueue(Action action) {
        lock (queue) {
            queue.Enqueue(action);
        }
    }

    // Drains the queue, actions enqueued while running included.
    public void Update() {
        while (true) {
            Action action;
            lock (queue) {
                if (queue.Count == 0) {
                    return;
                }
                action = queue.Dequeue();
            }
            action();
        }
    }
}
