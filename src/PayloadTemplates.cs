/*
 * Lazily created shared registry of payload definitions keyed by object name, filled as each
 * PayloadDefinition awakes. Get logs and returns null for an unknown name. AddNew lets a later
 * definition with the same name replace the earlier one.
 */
using System.Collections.Generic;
using UnityEngine;

public class PayloadTemplates
{
	private static PayloadTemplates _instance;

	public static PayloadTemplates Instance
	{
		get
		{
			if (PayloadTemplates._instance == null)
			{
				PayloadTemplates._instance = new PayloadTemplates();
			}
			return PayloadTemplates._instance;
		}
	}

	public Dictionary<string, PayloadDefinition> payloads
	{
		get;
		private set;
	}

	public PayloadTemplates()
	{
		this.payloads = new Dictionary<string, PayloadDefinition>();
	}

	internal PayloadDefinition Get(string name)
	{
		if (this.payloads.ContainsKey(name))
		{
			return this.payloads[name];
		}
		Debug.Log("Payload " + name + " not in dictionary!");
		return null;
	}

	internal void AddNew(PayloadDefinition payload)
	{
		if (!this.payloads.ContainsKey(payload.name))
		{
			this.payloads.Add(payload.name, payload);
		}
		else
		{
			this.payloads[payload.name] = payload;
		}
	}
}
