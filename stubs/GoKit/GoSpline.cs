// Stand-in for GoKit's GoSpline (GoKit tween library): a path through nodes, Catmull-Rom (straight with 2 nodes).
using System;
using UnityEngine;

public class GoSpline
{
	private readonly Vector3[] nodes;
	private readonly bool closed;
	private readonly float[] lengths;	// chord length of each segment
	private readonly float total;

	public GoSpline(Vector3[] nodes, bool closePath = false)
	{
		// Copied: callers reuse their node array for the next path.
		this.nodes = nodes == null ? new Vector3[0] : (Vector3[])nodes.Clone();
		closed = closePath && this.nodes.Length > 1;
		int segments = this.nodes.Length < 2 ? 0 : (closed ? this.nodes.Length : this.nodes.Length - 1);
		lengths = new float[segments];
		for (int i = 0; i < segments; i++)
		{
			lengths[i] = Vector3.Distance(Node(i), Node(i + 1));
			total += lengths[i];
		}
	}

	// Point at t in [0, 1]; each segment gets a share of t proportional to its chord length.
	public Vector3 getPointOnPath(float t)
	{
		if (nodes.Length == 0)
		{
			return Vector3.zero;
		}
		if (lengths.Length == 0 || total <= 0f)
		{
			return nodes[0];
		}
		float distance = Math.Clamp(t, 0f, 1f) * total;
		int segment = 0;
		while (segment < lengths.Length - 1 && distance > lengths[segment])
		{
			distance -= lengths[segment];
			segment++;
		}
		float u = lengths[segment] > 0f ? Math.Clamp(distance / lengths[segment], 0f, 1f) : 1f;
		Vector3 p1 = Node(segment);
		Vector3 p2 = Node(segment + 1);
		if (nodes.Length == 2 && !closed)
		{
			return p1 + (p2 - p1) * u;
		}
		Vector3 p0 = Node(segment - 1);
		Vector3 p3 = Node(segment + 2);
		float u2 = u * u;
		float u3 = u2 * u;
		return 0.5f * (2f * p1 + (p2 - p0) * u + (2f * p0 - 5f * p1 + 4f * p2 - p3) * u2 + (3f * p1 - p0 - 3f * p2 + p3) * u3);
	}

	// Open paths repeat their end nodes; closed paths wrap around.
	private Vector3 Node(int index)
	{
		int n = nodes.Length;
		if (closed)
		{
			return nodes[((index % n) + n) % n];
		}
		return nodes[Math.Clamp(index, 0, n - 1)];
	}
}
