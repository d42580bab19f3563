/*
 * Builds EventTrigger components at runtime: one call attaches a trigger to a GameObject, then
 * each AddAction call appends an entry that runs a delegate for one event type.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.EventSystems;
using UnityEngine.Events;

public static class DynamicEventTrigger {
	public static EventTrigger AddEventTriggerToGameObject(GameObject go){
		EventTrigger eTrigger = go.AddComponent<EventTrigger>();
		// Starts with an empty list so AddAction can append to it.
		eTrigger.triggers = new List<EventTrigger.Entry>();
		return eTrigger;
	}

	public static void AddAction(UnityAction action, EventTriggerType type,EventTrigger eventTrigger){
	    EventTrigger.TriggerEvent trigger = new EventTrigger.TriggerEvent ();
		// The event data is discarded, so this overload suits callbacks that ignore it.
		trigger.AddListener ((eventData) => action ());
		EventTrigger.Entry entry = new EventTrigger.Entry () { callback = trigger, eventID = type };
		eventTrigger.triggers.Add (entry);
	}

	public static void AddAction(UnityAction<BaseEventData> action, EventTriggerType type,EventTrigger eventTrigger){
		EventTrigger.TriggerEvent trigger = new EventTrigger.TriggerEvent ();
		trigger.AddListener ((eventData) => action (eventData));
		EventTrigger.Entry entry = new EventTrigger.Entry () { callback = trigger, eventID = type };
		eventTrigger.triggers.Add (entry);
	}
}
