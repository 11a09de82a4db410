using System;
using System.Collections.Generic;

/// <summary>
/// Event messenger: listeners register under a string key, and a broadcast calls every listener
/// under that key. Messenger carries no argument (Callback), Messenger&lt;T&gt; one (Callback&lt;T&gt;).
/// </summary>
public static class Messenger
{
	/// <summary>
	/// What a broadcast that no listener hears does: an error under REQUIRE_LISTENER, nothing under
	/// DONT_REQUIRE_LISTENER.
	/// </summary>
	public static MessengerMode DefaultMode = MessengerMode.DONT_REQUIRE_LISTENER;
	
	private static readonly Dictionary<string, Delegate> eventTable = new Dictionary<string, Delegate>();
	
	#region public interface
	
	public static void AddListener (string eventType, Callback handler)
	{
		Add(eventType, handler);
	}
	
	public static void RemoveListener (string eventType, Callback handler)
	{
		Remove(eventType, handler);
	}
	
	public static void Broadcast (string eventType)
	{
		((Callback)Listeners(eventType))?.Invoke();
	}
	
	#endregion
	
	#region listener table, shared with Messenger<T>
	
	internal static void Add (string eventType, Delegate handler)
	{
		Delegate listeners;
		eventTable.TryGetValue(eventType, out listeners);
		eventTable[eventType] = Delegate.Combine(listeners, handler);
	}
	
	internal static void Remove (string eventType, Delegate handler)
	{
		Delegate listeners;
		if (eventTable.TryGetValue(eventType, out listeners))
		{
			listeners = Delegate.Remove(listeners, handler);
			if (listeners == null) eventTable.Remove(eventType);
			else eventTable[eventType] = listeners;
		}
	}
	
	internal static Delegate Listeners (string eventType)
	{
		Delegate listeners;
		if (!eventTable.TryGetValue(eventType, out listeners) && DefaultMode == MessengerMode.REQUIRE_LISTENER)
		{
			throw new InvalidOperationException("No listener for the broadcast of " + eventType);
		}
		return listeners;
	}
	
	#endregion
}

public static class Messenger<T>
{
	public static void AddListener (string eventType, Callback<T> handler)
	{
		Messenger.Add(eventType, handler);
	}
	
	public static void RemoveListener (string eventType, Callback<T> handler)
	{
		Messenger.Remove(eventType, handler);
	}
	
	public static void Broadcast (string eventType, T arg1)
	{
		((Callback<T>)Messenger.Listeners(eventType))?.Invoke(arg1);
	}
}
