// Stand-in for the Unity player loop, pointer and screen: the host program calls these to run
// frames, to press, release and click, to tell the scripts that the window lost focus and to read
// the screen.
using System.Collections.Generic;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class EngineHost
    {
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static GameObject hovered;
        static PointerEventData pressed;

        /// <summary>
        /// One frame: Start for what has not started, Update, then the coroutines whose wait is
        /// over, then those waiting for the end of the frame.
        /// </summary>
        public static void RunFrame()
        {
            Time.NextFrame();
            List<MonoBehaviour> behaviours = ActiveBehaviours();
            foreach (MonoBehaviour behaviour in behaviours)
            {
                if (!behaviour.started && behaviour.isActiveAndEnabled)
                {
                    behaviour.started = true;
                    behaviour.SendMessage("Start");
                }
            }
            foreach (MonoBehaviour behaviour in behaviours)
            {
                if (behaviour.started && behaviour.isActiveAndEnabled)
                {
                    behaviour.SendMessage("Update");
                }
            }
            ResumeCoroutines(false);
            ResumeCoroutines(true);
        }

        static void ResumeCoroutines(bool endOfFrame)
        {
            foreach (Coroutine coroutine in coroutines.ToArray())
            {
                if (coroutines.Contains(coroutine) && coroutine.IsReady(endOfFrame))
                {
                    coroutine.Step();
                }
            }
        }

        /// <summary>
        /// A pointer moving onto the object and clicking it: the press, then the release.
        /// </summary>
        public static void Click(GameObject target)
        {
            Click(target, Vector2.zero);
        }

        public static void Click(GameObject target, Vector2 position)
        {
            if (Press(target, position))
            {
                Release();
            }
        }

        /// <summary>
        /// A pointer moving onto the object and pressing it: enter (and exit from the object
        /// before), then down, each sent to the nearest object upwards that handles it. A graphic
        /// that ignores raycasts lets the pointer through to its parent. Nothing reacts on an
        /// inactive object, and false tells that nothing was pressed.
        /// </summary>
        public static bool Press(GameObject target, Vector2 position)
        {
            if (target == null || !target.activeInHierarchy)
            {
                return false;
            }
            target = RaycastTarget(target, position);
            var eventData = new PointerEventData(EventSystem.current) { pointerEnter = target, position = position };
            pressed = eventData;
            if (hovered != target)
            {
                if (hovered != null)
                {
                    Execute<IPointerExitHandler>(hovered, handler => handler.OnPointerExit(eventData));
                }
                hovered = target;
                Execute<IPointerEnterHandler>(target, handler => handler.OnPointerEnter(eventData));
            }
            Execute<IPointerDownHandler>(target, handler => handler.OnPointerDown(eventData));
            return true;
        }

        /// <summary>
        /// The pressed pointer lifting over the same object: up, then click.
        /// </summary>
        public static void Release()
        {
            if (pressed == null)
            {
                return;
            }
            PointerEventData eventData = pressed;
            pressed = null;
            Execute<IPointerUpHandler>(eventData.pointerEnter, handler => handler.OnPointerUp(eventData));
            Execute<IPointerClickHandler>(eventData.pointerEnter, handler => handler.OnPointerClick(eventData));
        }

        static GameObject RaycastTarget(GameObject target, Vector2 position)
        {
            for (Transform current = target.transform; current != null; current = current.parent)
            {
                var filter = current.GetComponent<ICanvasRaycastFilter>();
                if (filter == null || filter.IsRaycastLocationValid(position, null))
                {
                    return current.gameObject;
                }
            }
            return target;
        }

        static void Execute<T>(GameObject target, System.Action<T> send) where T : class
        {
            for (Transform current = target.transform; current != null; current = current.parent)
            {
                bool handled = false;
                foreach (Component component in current.gameObject.components.ToArray())
                {
                    if (component is T && ((Behaviour)component).isActiveAndEnabled)
                    {
                        handled = true;
                        try
                        {
                            send((T)(object)component);
                        }
                        catch (System.Exception e)
                        {
                            Debug.LogException(e);
                        }
                    }
                }
                if (handled)
                {
                    return;
                }
            }
        }

        /// <summary>
        /// Sends OnApplicationFocus to every active script, as the window gaining or losing focus
        /// does.
        /// </summary>
        public static void ApplicationFocus(bool focus)
        {
            foreach (MonoBehaviour behaviour in ActiveBehaviours())
            {
                behaviour.SendMessage("OnApplicationFocus", focus);
            }
        }

        /// <summary>
        /// The texts on screen: every active Text that is not empty, in hierarchy order.
        /// </summary>
        public static List<string> TextsOnScreen()
        {
            var texts = new List<string>();
            foreach (GameObject gameObject in GameObject.ActiveObjects())
            {
                foreach (Component component in gameObject.components)
                {
                    var text = component as Text;
                    if (text != null && text.enabled && !string.IsNullOrEmpty(text.text))
                    {
                        texts.Add(text.text);
                    }
                }
            }
            return texts;
        }

        static List<MonoBehaviour> ActiveBehaviours()
        {
            var behaviours = new List<MonoBehaviour>();
            foreach (GameObject gameObject in GameObject.ActiveObjects())
            {
                foreach (Component component in gameObject.components)
                {
                    if (component is MonoBehaviour)
                    {
                        behaviours.Add((MonoBehaviour)component);
                    }
                }
            }
            return behaviours;
        }
    }
}
