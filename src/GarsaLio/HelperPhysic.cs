/*
 * Static helpers that launch, spin and blast physics objects. The presets feed fixed speed,
 * direction and spin ranges into Throw. Throw picks a horizontal side from the object's world x,
 * scales speed by its local x scale and the game time scale, and can then call AddSpin in the same
 * direction. Throw and AddSpin first pass through Sanitize, which clears kinematic mode so the
 * velocity or torque takes effect.
 */
using System;
using UnityEngine;

namespace GarsaLio
{
	public class HelperPhysic
	{
		internal static void RandomSoftSpinNoGravity(GameObject go)
		{
			HelperPhysic.Throw(go, 100f, 200f, 0f, 0.2f, 0.2f, 0f, true, 20f, 45f);
		}

		internal static void RandomSpinNoGravity(GameObject go)
		{
			HelperPhysic.Throw(go, 250f, 350f, 0f, 1f, UnityEngine.Random.Range(-1f, 1f), 0f, true, 200f, 340f);
		}

		internal static void ThrowSoft(GameObject go)
		{
			HelperPhysic.Throw(go, 400f, 500f, 0.2f, 0.5f, 2f, 0f, true, 20f, 45f);
		}

		internal static void ThrowHard(GameObject go)
		{
			HelperPhysic.Throw(go, 900f, 1200f, 0.4f, 0.7f, 1f, 0f, true, 20f, 45f);
		}

		internal static void Throw(GameObject go, float minSpeed, float maxSpeed, float minX, float maxX, float dirY, float dirZ, bool spin = false, float spinMin = 20f, float spinMax = 45f)
		{
			if (!HelperPhysic.Sanitize(go))
			{
				return;
			}
			bool throwRight;
			// Objects right of x 600 are sent left and those left of x 200 are sent right. Between
			// those bounds the side is a coin flip.
			if (go.transform.position.x > 600f)
			{
				throwRight = false;
			}
			else if (go.transform.position.x < 200f)
			{
				throwRight = true;
			}
			else
			{
				throwRight = (UnityEngine.Random.value >= 0.5);
			}
			float dirX;
			if (throwRight)
			{
				dirX = UnityEngine.Random.Range(minX, maxX);
			}
			else
			{
				dirX = UnityEngine.Random.Range(-maxX, -minX);
			}
			Vector3 direction = new Vector3(dirX, dirY, dirZ);
			direction.Normalize();
			// Larger objects travel faster: at localScale.x 0.5, ThrowHard's 900–1200 range
			// becomes 450–600 before the time scale is applied.
			float scaledMinSpeed = minSpeed * go.transform.localScale.x;
			float scaledMaxSpeed = maxSpeed * go.transform.localScale.x;
			float speed = UnityEngine.Random.Range(scaledMinSpeed, scaledMaxSpeed);
			go.rigidbody.velocity = direction * speed * GameStatic.GetTimeScale();
			if (spin)
			{
				HelperPhysic.AddSpin(go, throwRight, spinMin, spinMax);
			}
		}

		internal static void AddSpin(GameObject go, bool spinRight, float spinMin, float spinMax)
		{
			if (!HelperPhysic.Sanitize(go))
			{
				return;
			}
			float torque;
			if (spinRight)
			{
				torque = UnityEngine.Random.Range(spinMin, spinMax);
			}
			else
			{
				// For a leftward spin the range is negated, giving a torque between -spinMax and
				// -spinMin.
				torque = UnityEngine.Random.Range(-spinMin, -spinMax);
			}
			go.rigidbody.AddTorque(0f, 0f, torque, ForceMode.Acceleration);
		}

		internal static void ApplyExplosionForce(Transform transform)
		{
			float radius = 175f;
			float force = 15000f * GameStatic.GetTimeScale();
			Vector3 position = transform.position;
			Collider[] colliders = Physics.OverlapSphere(position, radius);
			for (int i = 0; i < colliders.Length; i++)
			{
				Collider collider = colliders[i];
				if (!collider)
				{
					continue;
				}
				// Only colliders tagged Target are pushed, each with an upwards modifier of 500.
				if (!(collider.tag == "Target"))
				{
					continue;
				}
				if (collider.rigidbody)
				{
					collider.rigidbody.AddExplosionForce(force, position, radius, 500f);
				}
			}
		}

		internal static bool Sanitize(GameObject go)
		{
			if (go.rigidbody == null)
			{
				Debug.Log("WARNING! Trying to use physics on a game object without rigid body" + go.name);
				return false;
			}
			// A kinematic body only triggers a warning and is then made dynamic. Only a missing
			// rigidbody makes the caller stop.
			if (go.rigidbody.isKinematic)
			{
				Debug.Log("WARNING! Trying to use physics on a game object that is kinematic" + go.name);
			}
			go.rigidbody.isKinematic = false;
			return true;
		}
	}
}
