/*
 * Two object pools that hand out an inactive instance of a model when one exists and clone the
 * model otherwise. Callers return an object by deactivating it, and the lists only grow, since
 * nothing is ever removed. The generic pool also runs a callback once for each new clone.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class BulletPool {

	private GameObject model;
	private List<GameObject> objects;

	// Pool with model
	public BulletPool(GameObject model) {
		this.model = model;
		this.objects = new List<GameObject>();
	}

	// Find unused bullet
	public GameObject getBullet() {
		foreach (GameObject point in this.objects) {
			// The check is activeInHierarchy, so an object whose parent is inactive also counts as
			// free, and activating it may not make it visible.
			if (!point.activeInHierarchy) {
				point.SetActive(true);
				return point;
			}
		}
		GameObject newPoint = GameObject.Instantiate(this.model);
		this.objects.Add(newPoint);
		return newPoint;
	}

}

public class BulletPool<T> where T : Component {

	private T model;
	private Action<T> onCreated;
	private List<T> objects;

	public BulletPool(T model, Action<T> onCreated) {
		this.model = model;
		this.onCreated = onCreated;
		this.objects = new List<T>();
	}

	public T getBullet() {
		foreach (T bullet in this.objects) {
			if (!bullet.gameObject.activeInHierarchy) {
				bullet.gameObject.SetActive(true);
				return bullet;
			}
		}
		T newBullet = GameObject.Instantiate(this.model);
		// Unlike the non-generic pool, this pool activates the clone explicitly, so a model saved
		// as inactive still yields an active bullet.
		newBullet.gameObject.SetActive(true);
		this.objects.Add(newBullet);
		// The callback runs only for fresh clones and never on reuse, so it fits one-time setup.
		if (onCreated != null) {
			onCreated(newBullet);
		}
		return newBullet;
	}

}
