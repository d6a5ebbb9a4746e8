using System;
using UnityEngine;

/// <summary>
/// Base of the game's behaviours: the engine messages as virtual hooks, and OnEvent for the
/// events an animator sends to its listeners.
/// </summary>
[System.Serializable]
public class DTMonoBehaviour : MonoBehaviour
{
	public virtual void Awake()
	{
	}
	public virtual void Start()
	{
	}
	public virtual void Update()
	{
	}
	public virtual void FixedUpdate()
	{
	}
	public virtual void LateUpdate()
	{
	}
	public virtual void OnEnable()
	{
	}
	public virtual void OnDisable()
	{
	}
	public virtual void OnEvent(DTEvent _event)
	{
	}
}
