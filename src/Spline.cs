using UnityEngine;

public class Spline {
	public static readonly int maxSplinePoints = 4;
	
	public Vector3[] points;
	
	public float[] distances;
	
	public float[] timeKeys;
	
	public int numberOfPoints;
	public float timeBetweenPoints;

	public bool constantSpeed;
	
	public Spline(){
		points = new Vector3[6];
		distances = new float[6];
		timeKeys = new float[6];
	}
	
	public void Setup(float totalTime){
		// numberOfPoints must be at least 2; with 1 the interval becomes infinite.
		timeBetweenPoints = totalTime / (numberOfPoints -1);
		if(constantSpeed){
			// Segment i is stored at index i+1, so distances[0] stays 0.
			for(int i = 0; i<points.Length -2; i++) {
				distances[i+1] = Vector3.Distance(points[i], points[i+1]); 
			}
			
			// The lead-in from node 0, at index 1, is never travelled, so it has no time key and
			// no part of the total.
			float distance = 0f;
			for(int i = 2; i <  distances.Length; i++){
				distance += distances[i];
			}

			// Each entry is that segment's share of the total length: lengths 1 and 3 give 0.25
			// and 0.75. A zero-length segment gets 1.
			for(int i = 2; i < timeKeys.Length; i++) {
				if(distances[i] == 0) {
					timeKeys[i] = 1f;
				}else{
					timeKeys[i] = distances[i] / distance;
				}
			}
		}
	}
}
