/*
 * Moves an object along waypoints. Start attaches it to the nearest registered node when none is
 * set, and SetPath searches the neighbor links from the current waypoint for the shortest path.
 * Update walks that node array in order, turning toward the motion, and on the last node turns to
 * the destination's rotation before stopping.
 */
using System.Collections.Generic;

using UnityEngine;

namespace WaypointSystem{
	public class WaypointAgent : MonoBehaviour {
		public Waypoint currentWaypoint;
		public Waypoint destinationWaypoint;
		
		public float speed = 2;
		public float rotationSpeed = 3.8f;
		public float stoppingDistance = 0.2f;
		
		Waypoint nextWaypoint;
		
		bool arrived;                 // either reached dest or currently without a valid path
		
		Waypoint[] path;
		/// <summary>
		/// Index of the path entry to head for after reaching nextWaypoint; once it reaches
		/// path.Length, nextWaypoint is the final node.
		/// </summary>
		int pathIdx;
		
		public bool IsMoving{
			get{
				return !arrived;	
			}
		}
		
		void Start(){
			//find the closest waypoint
			if(currentWaypoint == null){
				float distance = 0;
				float compare = 0;
				for(int i=0;i<WaypointController.Nodes.Count;i++){
					compare = (transform.position - WaypointController.Nodes[i].transform.position).sqrMagnitude;
					if(compare < distance || currentWaypoint == null){
						currentWaypoint = WaypointController.Nodes[i];
						distance = compare;
					}
				}
			}
			
			//Given to Arrived to stand still in initialize
			arrived = true;
		}
		
		void Update(){
			if(arrived){
				return;	
			}
			
			if(speed <= 0){
				return;	
			}
			
			Vector3 move = nextWaypoint.transform.position - transform.position;
			float distance = move.magnitude;
			
			// Coming within stoppingDistance makes nextWaypoint current. The agent then heads for
			// the next entry in the same frame or, at the end, only rotates until within 1 degree
			// of the destination's rotation.
			if(distance <= stoppingDistance){
				currentWaypoint = nextWaypoint;
				if(pathIdx >= path.Length){
					if(Quaternion.Angle(transform.rotation, destinationWaypoint.transform.rotation) > 1){
						transform.rotation = Quaternion.Lerp(transform.rotation, destinationWaypoint.transform.rotation,  Time.deltaTime * rotationSpeed);
					}else {
						arrived = true;	
					}
					return;
				}else{
					nextWaypoint = path[pathIdx];
					pathIdx++;
					
					move = nextWaypoint.transform.position - transform.position;
					distance = move.magnitude;
				}
			}
			// The step is capped at the remaining distance, so the agent never overshoots the
			// node.
			transform.position += move.normalized * Mathf.Min(speed * Time.deltaTime, distance);
			
			if(distance > 0){
				transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.LookRotation(move), Time.deltaTime * rotationSpeed);
			}
		}
		
		public void SetPath(string target){
			SetPath(WaypointController.getWaypointByName(target));	
		}
		
		public void SetPath(Waypoint target){
			path = GetPath(target);
			// A null result, from an unknown or unreachable target, leaves the agent stopped.
			if(path == null){
				arrived = true;
				return;	
			}
			
			pathIdx = 0;
			
			//it means the sent path contains the current wayponint. skip a node
			if(!arrived && path.Length > 1 && path[1] == nextWaypoint){
				pathIdx = 1;	
			}
			
			arrived = false;
			
			destinationWaypoint = target;
			nextWaypoint = path[pathIdx];
		}
		
		/// <summary>
		/// Repeatedly expands the open node with the smallest accumulated distance and updates each
		/// neighbor's distance and cameFrom when a shorter route is found. It stops once target is
		/// expanded or no open nodes remain.
		/// </summary>
		Waypoint[] GetPath(Waypoint target){
			if(target == null){
				return null;	
			}
			
			if(target == currentWaypoint){
				return new Waypoint[] { target };	
			}
			
			float compare = 0;
			Waypoint current = currentWaypoint;
			
			//reset every node	
			WaypointController.ResetAllNodes();
			
			currentWaypoint.distance = 0;
			currentWaypoint.cameFrom = null;
			
			//OP = Open, CL = Closed
			List<Waypoint> OP = new List<Waypoint>();
			List<Waypoint> CL = new List<Waypoint>();
			
			while(true){
				for(int i=0;i<current.neighbor.Count;i++){
					if(current.neighbor[i] != null){
						// A null cameFrom marks a node not yet reached, which is why ResetAllNodes
						// clears it before each search.
						if(current.neighbor[i].cameFrom == null){
							//if this is the first time entering this node
							current.neighbor[i].cameFrom = current;
							current.neighbor[i].distance = current.distance + (current.neighbor[i].transform.position - current.transform.position).magnitude;
						}else{
							compare = current.distance + (current.neighbor[i].transform.position - current.transform.position).magnitude;
							if(compare < current.neighbor[i].distance){
								current.neighbor[i].cameFrom = current;
								current.neighbor[i].distance = compare;
							}
						}
						if(!OP.Contains(current.neighbor[i]) && !CL.Contains(current.neighbor[i])){
							OP.Add(current.neighbor[i]);	
						}
					}
				}
				
				if(current == target){
					break;
				//from here the node has been traversed already
				}else{
					CL.Add(current);
					OP.Remove(current);
					current = null;
					if(OP.Count > 0){
						current = OP[0];
						foreach(Waypoint open in OP){
							if(open.distance < current.distance){
								current = open;
							}
						}
					}else{
						break;	
					}
				}
			}
			
			//still haven't visited target node, path not found
			if(target.cameFrom == null){
				return null;	
			}
			
			List<Waypoint> path = new List<Waypoint>();
			path.Add(target);
			// The start node also has a null cameFrom, so a neighbor can claim it during the
			// search; clearing it makes the walk back stop at the start.
			currentWaypoint.cameFrom = null;
			Waypoint w = target;
			
			while(w.cameFrom != null){
				path.Add(w.cameFrom);
				w = w.cameFrom;
			}
			
			path.Reverse();
			
			return path.ToArray();
		}
	}
}
