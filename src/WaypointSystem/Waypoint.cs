/*
 * Graph node that adds itself to the shared node list on Awake; distance and cameFrom are scratch
 * state rewritten by each path search.
 */
using System.Collections.Generic;

using UnityEngine;

namespace WaypointSystem{
	public class Waypoint : MonoBehaviour {
		[System.NonSerialized]
		public float distance;
		[System.NonSerialized]
		public Waypoint cameFrom;
		
		public List<Waypoint> neighbor = new List<Waypoint>();
		
		void Awake() {
			WaypointController.Nodes.Add(this);
		}
	}
}
