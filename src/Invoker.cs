/*
 * Runs an action after a delay on the singleton's coroutine. The delay is in real seconds, so time
 * scale and pausing do not stretch it.
 */
using System;
using System.Collections;
using UnityEngine;

public class Invoker : Singleton<Invoker>
{
	public static void InvokeDelayed(Action action, float delay)
	{
		Instance.StartCoroutine(invokeRoutine(action, delay));
	}

	private static IEnumerator invokeRoutine(Action action, float delay)
	{
		yield return new WaitForSecondsRealtime(delay);
		action();
	}
}
