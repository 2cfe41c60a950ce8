/*
 * Empty Start and Update give this component no runtime behaviour.
 */
using UnityEngine;

public class Runner : MonoBehaviour
{
    void Start ()
    {
    }
        
    void Update ()
    {
    }
}
