/*
 * Keeps a callback list per event type, making the list the first time a type gets a listener.
 * PostNotification hands each listener of that type the type, the sender and the arguments, in the
 * order they were added, and returns at once for a type with no list. No listener is ever removed
 * here, so one added twice is called twice.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ShadowPlay.Util
{
    //이벤트 종류별 리스너를 저장하고 알림을 전달
    public static class EventManager
    {
        public delegate void OnEvent (EventType eventType, Component sender, object[] param);

        private static Dictionary<EventType, List<OnEvent>> listeners = new Dictionary<EventType, List<OnEvent>>();

        public static void AddListener (EventType eventType, OnEvent listener)
        {
            if (!listeners.ContainsKey(eventType))
            {
                listeners[eventType] = new List<OnEvent>();
            }
            listeners[eventType].Add(listener);
        }

        //등록된 순서대로 호출
        public static void PostNotification (EventType eventType, Component sender, params object[] param)
        {
            if (!listeners.ContainsKey(eventType))
            {
                return;
            }
            foreach (OnEvent listener in listeners[eventType])
            {
                listener(eventType, sender, param);
            }
        }
    }
}
