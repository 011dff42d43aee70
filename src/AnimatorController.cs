/*
 * Caches the sibling Animator, which RequireComponent guarantees, in Awake and exposes a call that
 * plays its Idle state.
 */
using UnityEngine;

[RequireComponent(typeof(Animator))]
public class AnimatorController : MonoBehaviour 
{
    private Animator vehicleAnimator;
    
    private void Awake()
    {
        Init();
    }
    
    private void Init()
    {
        vehicleAnimator = GetComponent<Animator>();
    }
    
    public void Idle()
    {
        vehicleAnimator.Play("Idle");
    }
}
