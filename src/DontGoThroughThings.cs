using System;
using UnityEngine;

/// <summary>
/// Keeps a fast body from passing through a collider between two physics steps: when the ray
/// from its last position to its current one crosses a collider, the body is moved back so that
/// the coming physics step ends on the crossing point and meets that collider.
/// </summary>
[System.Serializable]
public class DontGoThroughThings : MonoBehaviour
{
	private Vector3 m_vPreviousPosition;
	private bool m_bHasPreviousPosition;
	/// <summary>
	/// Forgets the last position, so a jump of the body (a new shot) is not taken for a move.
	/// </summary>
	public void Reset()
	{
		m_bHasPreviousPosition = false;
	}
	public void FixedUpdate()
	{
		Rigidbody body = GetComponent<Rigidbody>();
		Vector3 vPosition = transform.position;
		Vector3 vMove = vPosition - m_vPreviousPosition;
		float fDistance = vMove.magnitude;
		RaycastHit hit;
		// A collider met only at the very end of the move is already touched, not crossed.
		if (m_bHasPreviousPosition && fDistance > 0.01f &&
			Physics.Raycast(m_vPreviousPosition, vMove / fDistance, out hit, fDistance) &&
			hit.distance < fDistance - 0.01f && hit.collider.gameObject != gameObject) {
			vPosition = hit.point - body.velocity * Time.fixedDeltaTime;
			transform.position = vPosition;
			body.MovePosition(vPosition);
		}
		m_vPreviousPosition = vPosition;
		m_bHasPreviousPosition = true;
	}
}
