/*
 * Only emission is toggled, so particles already alive keep running.
 */
using UnityEngine;

public static class ParticleExtensions {
	public static void XPlay(this ParticleSystem ps){
		ps.enableEmission=true;
	}
	
	public static void XStop(this ParticleSystem ps){
		ps.enableEmission=false;
	}
}
