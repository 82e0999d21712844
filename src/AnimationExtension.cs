/*
 * Adds an extension that freezes an AnimationState at a given time, at full weight.
 */
using UnityEngine;


 
/* Animation拡張メソッド */ 
public static class AnimationExtension 
{ 
    public static void SetFrame(this AnimationState state, float time) 
    { 
        state.enabled = true; 
        state.weight = 1.0f;
        state.time = time; 
        state.speed = 0; 
    } 
} 
