using System;
using System.Collections.Generic;
using UnityEngine;

public class NotificationCenter
{
	public static NotificationCenter defaultCenter = new NotificationCenter();

	private Dictionary<string, List<KeyValuePair<GameObject, Action<GameObject>>>> observers = new Dictionary<string, List<KeyValuePair<GameObject, Action<GameObject>>>>();

	public void registerForNotification(GameObject observer, string name, Action<GameObject> callback)
	{
		unregisterFromNotification(observer, name);
		if (!observers.ContainsKey(name))
		{
			observers[name] = new List<KeyValuePair<GameObject, Action<GameObject>>>();
		}
		observers[name].Add(new KeyValuePair<GameObject, Action<GameObject>>(observer, callback));
	}

	public void unregisterFromNotification(GameObject observer, string name)
	{
		if (observers.ContainsKey(name))
		{
			observers[name].RemoveAll(entry => ReferenceEquals(entry.Key, observer));
		}
	}

	public void postNotification(string name, GameObject sender)
	{
		if (!observers.ContainsKey(name))
		{
			return;
		}
		observers[name].RemoveAll(entry => entry.Key == null);
		foreach (KeyValuePair<GameObject, Action<GameObject>> entry in observers[name].ToArray())
		{
			if (entry.Key != null)
			{
				entry.Value(sender);
			}
		}
	}
}
