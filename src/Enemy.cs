using UnityEngine;

/// <summary>
/// Enemy on a land segment. Its child "AttackPoint" is the trigger that the runner stomps.
/// </summary>
public class Enemy : MonoBehaviour
{
	public void Die ()
	{
		Destroy (gameObject);
	}
}
