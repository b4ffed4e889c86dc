/*
 * A Unity component whose Start and Update callbacks have empty bodies.
 */
using UnityEngine;

public class UnlockHandler : MonoBehaviour
{
	private void Start()
	{
	}

	private void Update()
	{
	}
}
