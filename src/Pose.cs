/*
 * Serializable pair of position and rotation held as Vector3 values; the empty constructor leaves
 * both at zero.
 */
using System;
using UnityEngine;

[Serializable]
public class Pose
{
	#region Properties

	public Vector3 position;
	public Vector3 rotation;

	#endregion

	#region Constructors

	public Pose()
	{
	}

	public Pose(Vector3 position, Vector3 rotation)
	{
		this.position = position;
		this.rotation = rotation;
	}

	#endregion
}
