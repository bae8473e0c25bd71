/*
 * Switches its own GameObject on or off through argument-free public methods.
 */
using UnityEngine;

public class ObjectActivator : MonoBehaviour 
{
	public void DisableThis()
    {
        gameObject.SetActive(false);
    }

    public void EnableThis()
    {
        gameObject.SetActive(true);
    }
}
