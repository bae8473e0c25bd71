using UnityEngine;

// Interface for type checking of singleton objects.
internal interface ISingletonMonoBehaviour
{
	/// <summary>
	/// True if this object is a singleton instance.
	/// </summary>
	bool isSingletonObject { get; }
}
