/*
 * Hides and shows a wave made of particle systems by switching their emission rates. In Awake, if
 * none are assigned, it collects the systems on this transform and its descendants, and records
 * each one's starting rate. SetHide sets the rates to zero. SetShow activates the object and
 * restores the recorded rates. Both do nothing when no systems were found.
 */
using UnityEngine;
using System.Collections.Generic;

public class WaveEffect : MonoBehaviour {
	public ParticleSystem[] particles_1;
	public float[] Emission_PS;
	bool isExist;
	void Awake(){
		if (particles_1 == null || particles_1.Length == 0) {
			GetWaveEffect ();
		}
		if (particles_1 != null && particles_1.Length != 0) {
			isExist = true;
			Emission_PS = new float[particles_1.Length];
			for (int i = 0; i < Emission_PS.Length; i++) {
				if (particles_1 [i] != null) {
					Emission_PS [i] = particles_1 [i].emissionRate;
				}
			}
		}
	}
	public void SetHide(){
		if (isExist) {
			for (int i = 0; i < particles_1.Length; i++) {
				if (particles_1 [i] != null) {
					particles_1 [i].emissionRate = 0;
				}
			}
		}
	}
	public void SetImmediate(bool show){
		this.gameObject.SetActive(show);
	}
	public void SetShow(){
		SetImmediate (true);
		if (isExist) {
			for (int i = 0; i < particles_1.Length; i++) {
				if (particles_1 [i] != null) {
					particles_1 [i].emissionRate = Emission_PS [i];
				}
			}
		}
	}
	public void GetWaveEffect(){
		List<ParticleSystem> list = new List<ParticleSystem> ();
		GetParticles(list,transform);
		particles_1 = list.ToArray ();
		list.Clear ();
	}
	/// <summary>
	/// Depth-first walk: the node's own system is added before its children, in child order.
	/// </summary>
	void GetParticles(List<ParticleSystem> found,Transform node){
		if (node.GetComponent<ParticleSystem> ()) {
			found.Add (node.GetComponent<ParticleSystem> ());
		}

		for (int i = 0; i < node.childCount; i++) {
			GetParticles (found, node.GetChild (i));
		}

	}
}
