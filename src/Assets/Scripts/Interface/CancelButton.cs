/*
 * Extends Button so that a cancel action the event system sends to it logs a line and invokes
 * onCancel.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.Events;

public class CancelButton : Button, ICancelHandler {
	public UnityEvent onCancel = new UnityEvent();

	void ICancelHandler.OnCancel(BaseEventData eventData) 
	{
		MonoBehaviour.print ("CANCEL PRESSED");
		onCancel.Invoke();
	}
}
