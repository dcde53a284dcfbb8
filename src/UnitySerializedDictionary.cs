/*
 * Lets a Dictionary survive Unity serialization. Before saving it copies the entries into a
 * serializable list of key/value structs, and after loading it rebuilds the dictionary from that
 * list.
 */
using System;
using UnityEngine;
using DG.Tweening;
using System.Collections.Generic;

/// <summary>
/// Serialized dictionary.
/// </summary>
[Serializable] public abstract class UnitySerializedDictionary<TKey, TValue> : Dictionary<TKey, TValue>, ISerializationCallbackReceiver
{
	[SerializeField, HideInInspector]
	List<SerializedKeyValuePair> serializedKeyValues = new List<SerializedKeyValuePair>();

	[Serializable]
	private struct SerializedKeyValuePair
	{
		public TKey Key;
		public TValue Value;
	}

	void ISerializationCallbackReceiver.OnAfterDeserialize()
	{
		Clear();
		for (int i = 0; i < serializedKeyValues.Count; i++)
		{
			// The indexer overwrites a duplicate key where Add would throw, so list entries
			// (a,1),(a,2) load as a→2.
			this[serializedKeyValues[i].Key] = serializedKeyValues[i].Value;
		}
	}

	void ISerializationCallbackReceiver.OnBeforeSerialize()
	{
		// Clearing first keeps the list an exact snapshot, so removed keys do not linger in it.
		serializedKeyValues.Clear();
		foreach (KeyValuePair<TKey, TValue> kvp in this)
		{
			serializedKeyValues.Add(
					new SerializedKeyValuePair {
							Key = kvp.Key, Value = kvp.Value
					}
			);
		}
	}
}
