/*
 * Groups the children of an object into spatial clusters and reverses the grouping.
 * ClusteringManager flattens the descendants under an "items" node and hands them to a Clustering
 * component. Clustering moves each item into the first cluster whose centroid is within
 * maxDistanceBetweenItems, or into a new one, then optionally merges meshes, tints renderers and
 * notifies ClusterEventReceiver components. Unclustering moves the cluster contents back and
 * destroys the helper objects. Whether an object counts as clustered depends only on a child named
 * "clusters".
 */
using UnityEngine;
using System.Collections.Generic;
using System;

namespace Clu {

	/// <summary>
	/// Empty marker placed on each cluster root; Uncluster finds cluster roots through it.
	/// </summary>
	public class ClusteredItem : MonoBehaviour {
		void Awake () {
		}
	}

	public class ClusterEventReceiver : MonoBehaviour {
		public virtual void OnClustered () {}
		public virtual void OnUnclustered () {}
	}

	/// <summary>
	/// Each instance creates a new scene object named "cluster" carrying the marker, which becomes
	/// the parent of its members.
	/// </summary>
	public class Cluster {
		public Transform rootCluster;
		public Vector3 centroid;
		public List<Transform> children = new List<Transform> ();

		public Cluster () {
			GameObject go = new GameObject ("cluster");
			go.AddComponent<ClusteredItem> ();
			rootCluster = go.transform;
		}

		/// <summary>
		/// Average world position of the members. With no members the division by zero gives NaN,
		/// but here a member is always added before this is called.
		/// </summary>
		public void UpdateCentroid () {
			centroid = Vector3.zero;
			foreach (Transform current in children) {
				centroid += current.position;
			}
			centroid /= (float)children.Count;
		}
	}


	public class Clustering : MonoBehaviour {

		List<Cluster> clusters = new List<Cluster>();
		public Transform clustersParent;
		public Transform children;

		public bool combineClusterMeshes = true;
		public float maxDistanceBetweenItems = 3f;

		private bool usedDebugColors;

		/// <summary>
		/// Needs at least one child under children, since the first one seeds the first cluster.
		/// Items join the first close-enough cluster in list order, not the nearest, and each join
		/// moves that centroid, so the order of children affects the result.
		/// </summary>
		public void Cluster (bool debugColors) {
			usedDebugColors = debugColors;

			Cluster c = new Cluster ();
			Transform t = children.GetChild (0);
			t.parent = c.rootCluster;
			c.children.Add (t);
			c.rootCluster.parent = clustersParent;
			c.UpdateCentroid ();
			clusters.Add (c);
			// Every placed item leaves children, so a forward pass by index skips the item that
			// slides into the freed slot. The outer loop repeats the pass once per remaining item
			// so that all are placed. With four items left, the first pass places two, the second
			// places one and the third places the last.
			int i = children.childCount;
			do {
				for (int j = 0; j < children.childCount; j++) {
					Transform item = children.GetChild (j);
					bool joined = false;
					for (int k = 0; k < clusters.Count; k++) {
						Cluster cluster = clusters [k];
						if (Vector3.Distance (cluster.centroid, item.position) <= maxDistanceBetweenItems) {
							item.parent = cluster.rootCluster;
							cluster.children.Add (item);
							cluster.UpdateCentroid ();
							joined = true;
							break;
						}
					}
					if (!joined) {
						Cluster newCluster = new Cluster ();
						item.parent = newCluster.rootCluster;
						newCluster.children.Add (item);
						newCluster.rootCluster.parent = clustersParent;
						newCluster.UpdateCentroid ();
						clusters.Add (newCluster);
					}
				}
				i--;
			} while (i > 0);

			if (combineClusterMeshes) {
				for (int l = 0; l < clusters.Count; l++) {
					Cluster cluster = clusters [l];
					// Each cluster root gets its own MeshCombiner, which hides the members'
					// renderers and draws one merged mesh.
					cluster.rootCluster.gameObject.AddComponent<MeshCombiner> ().Combine ();
				}
			}

			//Set cluster rendering colors
			if (debugColors) {
				for (int m = 0; m < clusters.Count; m++) {
					Cluster cluster = clusters [m];
					Renderer[] renderers = cluster.rootCluster.GetComponentsInChildren<Renderer> ();
					if (renderers != null) {
						foreach (Renderer renderer in renderers) {
							// A fresh random colour is chosen per renderer, not per cluster. In
							// play mode renderer.material gives that renderer its own material
							// copy; in edit mode the shared material itself is recoloured, which
							// affects every object using it.
							Color col = new Color (UnityEngine.Random.Range (0f, 1f), UnityEngine.Random.Range (0f, 1f), UnityEngine.Random.Range (0f, 1f), 1f);
							if (Application.isPlaying) {
								renderer.material.color = col;
							} else {
								renderer.sharedMaterial.color = col;
							}
						}
					}
				}
			}

			ClusterEventReceiver[] receivers = GetComponentsInChildren<ClusterEventReceiver> ();
			if (receivers != null) {
				foreach (ClusterEventReceiver receiver in receivers) {
					receiver.OnClustered ();
				}
			}
		}

		/// <summary>
		/// Resets colours to white rather than to their earlier values, and only if the last
		/// Cluster call used debug colours.
		/// </summary>
		public void Uncluster () {
			ClusterEventReceiver[] receivers = GetComponentsInChildren<ClusterEventReceiver> ();
			if (receivers != null) {
				foreach (ClusterEventReceiver receiver in receivers) {
					receiver.OnUnclustered ();
				}
			}

			//Reset cluster rendering colors
			if (usedDebugColors) {
				for (int m = 0; m < clusters.Count; m++) {
					Cluster cluster = clusters [m];
					Renderer[] renderers = cluster.rootCluster.GetComponentsInChildren<Renderer> ();
					if (renderers != null) {
						foreach (Renderer renderer in renderers) {
							Color col = Color.white;
							if (Application.isPlaying) {
								renderer.material.color = col;
							} else {
								renderer.sharedMaterial.color = col;
							}
						}
					}
				}
			}

			usedDebugColors = false;
		}
	}

	public class ClusteringManager : MonoBehaviour {

		public float clusterRadius = 100;
		public bool combineMeshes = true;
		public bool runtimeClustering = false;
		public bool debugColorings = false;

		bool clustered;
		string saveFilenamePrefix;

		void Start () {
			if ( runtimeClustering && !clustered ) {
				Cluster();
			}
		}

		private bool isClustered {
			get {
				return transform.Find ("clusters") != null;
			}
		}

		public void Cluster() {
			if ( isClustered ) {
				return;
			}

			Transform t = transform;

			if ( t == null ) {
				return;
			}

			// Collected before "items" and "clusters" exist so neither gets reparented; the list
			// holds this object too, which stays put; nested descendants end up flat under "items".
			Transform[] elements = t.GetComponentsInChildren<Transform>();

			GameObject items = new GameObject("items");
			items.transform.parent = t;

			GameObject clusters = new GameObject("clusters");
			clusters.transform.parent = t;

			foreach ( Transform element in elements ) {
				if ( element != t ) {
					element.parent = items.transform;
				}
			}

			// Settings are copied onto a new Clustering on the same object; the isClustered guard
			// keeps a second call from adding another one.
			Clustering clustering = t.gameObject.AddComponent<Clustering>();

			clustering.clustersParent = clusters.transform;
			clustering.children = items.transform;
			clustering.combineClusterMeshes = combineMeshes;
			clustering.maxDistanceBetweenItems  = clusterRadius;
			clustering.Cluster(debugColorings);
		}

		public void Uncluster() {
			Uncluster(false);
		}

		/// <summary>
		/// With force set, the cleanup runs even when there is no "clusters" child, removing a
		/// leftover Clustering component or "items" node.
		/// </summary>
		public void Uncluster(bool force) {

			if ( !isClustered && !force ) {
				return;
			}

			Transform t = transform;

			if ( t == null ) {
				return;
			}

			Clustering clustering = t.GetComponent<Clustering>();

			if ( clustering != null ) {
				clustering.Uncluster();
			}

			// This is read before the component is destroyed, because it is needed afterwards to
			// know whether renderers were hidden.
			bool mergeMeshes = false;
			if ( clustering != null ) {
				mergeMeshes = clustering.combineClusterMeshes;
			}

			if ( clustering != null ) {
				DestroyImmediate(clustering);
			}

			Transform clusters = t.Find ("clusters");

			if ( clusters != null ) {
				ClusteredItem[] clusterItems = clusters.GetComponentsInChildren<ClusteredItem>();

				if ( clusterItems != null ) {
					for ( int i = 0 ; i < clusterItems.Length ; i++ ) {
						// The list includes the cluster root and all nested transforms. Everything
						// therefore comes back flat under this object, the root included, before
						// the root is destroyed.
						Transform[] parents = clusterItems[i].GetComponentsInChildren<Transform>();

						foreach ( Transform parent in parents ) {
							parent.parent = t;
						}

						DestroyImmediate( clusterItems[i].gameObject );
					}
				}

				DestroyImmediate( clusters.gameObject );
			}

			Transform items = t.Find ("items");

			if ( items != null ) {
				DestroyImmediate( items.gameObject );
			}

			// MeshCombiner disabled the members' renderers, so every renderer left under this
			// object is switched back on.
			if ( mergeMeshes ) {
				Renderer[] renderers = t.GetComponentsInChildren<Renderer>();
				if ( renderers != null ) {
					foreach ( Renderer renderer in renderers ) {
						renderer.enabled = true;
					}
				}
			}
		}

	}

	public class MeshCombiner : MonoBehaviour {

		Mesh combinedMesh;

		public Mesh CombinedMesh {
			get {
				return combinedMesh;
			}
		}

		void OnDrawGizmos () {
			if ( combinedMesh != null ) {
				Gizmos.color = Color.red;
				Gizmos.DrawWireCube ( GetComponent<Renderer>().bounds.center, GetComponent<Renderer>().bounds.size );
			}
		}

		/// <summary>
		/// Merges every child mesh into one mesh on this object. Multiplying worldToLocal by each
		/// child's localToWorld keeps the vertices where they were in the world. Only the first
		/// child's material is used for the whole mesh, and child renderers are disabled, not
		/// removed.
		/// </summary>
		public void Combine () {
			MeshFilter filter = GetComponent<MeshFilter>();
			if ( !filter ) {
				filter = gameObject.AddComponent<MeshFilter>();
			}

			MeshRenderer renderer = GetComponent<MeshRenderer>();
			if ( !renderer ) {
				renderer = gameObject.AddComponent<MeshRenderer>();
			}

			MeshFilter[] filters = Array.FindAll( GetComponentsInChildren<MeshFilter>(), f => f != filter );

			CombineInstance[] instances = new CombineInstance[ filters.Length ];
			Material material = null;

			for ( int i = 0 ; i < filters.Length ; i++ ) {
				instances[i].mesh = filters[i].sharedMesh;
				instances[i].transform = transform.worldToLocalMatrix * filters[i].transform.localToWorldMatrix;

				if ( material == null ) {
					material = filters[i].GetComponent<Renderer>().sharedMaterial;
				}
					
				filters[i].GetComponent<Renderer>().enabled = false;
			}

			renderer.material = material;
			renderer.enabled = true;

			combinedMesh = new Mesh();
			combinedMesh.CombineMeshes( instances , true );
			combinedMesh.RecalculateBounds();

			if ( !Application.isPlaying ) {
				filter.sharedMesh = combinedMesh;
			} else {
				filter.mesh = combinedMesh;
			}

			transform.gameObject.SetActive(true);
		}

	}

}
