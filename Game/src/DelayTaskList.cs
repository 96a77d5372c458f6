/*
 * Runs actions in sequence at real-time offsets: each new task is due a given duration after the
 * previous one, and Update, which the owner must call each frame, runs each task whose time has
 * passed once. The list is shared through a lazily created instance and keeps finished tasks until
 * Clear.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class DelayTaskNode 
{
    public int id;
    public float time;
    public float duration;
    public Action onAction;
    /// <summary>
    /// Set after the action runs so later Update passes skip this node, which stays in the list.
    /// </summary>
    public bool processing = false;
}

public class DelayTaskList 
{
    static DelayTaskList _instance;
    public static DelayTaskList instance
    {
        get 
        {
            if (_instance == null) 
            {
                _instance = new DelayTaskList();
            }

            return _instance;
        }
    }

    List<DelayTaskNode> _taskList = new List<DelayTaskNode>();

    public void AddTask(int id, float duration, Action onAction) 
    {
        DelayTaskNode node = new DelayTaskNode();
        node.id = id;
        node.onAction = onAction;
        // The first task in an empty list is due at once and its duration is ignored; later ones
        // chain from the last task's due time. Durations 5, 1 and 2 give due times of now, now+1
        // and now+3.
        DelayTaskNode lastNode = this._taskList.Count > 0 ? _taskList[_taskList.Count - 1] : null;
        if (lastNode != null)
        {
            node.time = lastNode.time + duration;
            // When the chained time has already passed, the earlier tasks are dropped and this
            // node, still with its past time, becomes the only entry and runs on the next Update.
            if (Time.realtimeSinceStartup > node.time)
                Clear();    // 超出时间则清空队列
        }
        else {
            node.time = Time.realtimeSinceStartup;
        }
        this._taskList.Add(node);
    }

    public void Clear() 
    {
        this._taskList.Clear();
    }

    public void Update() 
    {
        for (int i = 0; i < _taskList.Count; i++ ) 
        {
            DelayTaskNode node = _taskList[i];
            if (Time.realtimeSinceStartup > node.time && !node.processing) 
            {
                node.onAction.Invoke();
                node.processing = true;
            }
        }
    }
}
