/*
 * Empty component whose attribute makes Unity add an AudioSource.
 */
using UnityEngine;


    [RequireComponent(typeof(AudioSource))]
    public class PinSounds : MonoBehaviour
    {
    }
