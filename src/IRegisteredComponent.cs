using UnityEngine;
using System;

// Helper to get the inheritance base class type without needing an instance.
public interface IRegisteredComponent
{
	/// <summary>
	/// Returns the base class type used for registration.
	/// </summary>
	Type GetRegisteredComponentBaseClassType();
}
