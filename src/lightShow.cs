/*
 * Declares an empty MonoBehaviour with no fields or per-frame behaviour.
 */
using UnityEngine;
using Vuforia;

public class lightShow : MonoBehaviour {
    
}
