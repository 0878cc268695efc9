/*
 * Loads the Loading scene 3.5 seconds after this component starts.
 */
using UnityEngine;
using UnityEngine.UI;

public class Health : MonoBehaviour
{
    void Start()
    {
        Invoke("tiaozhuan", 3.50f);
    }
    void tiaozhuan()
    {
        Application.LoadLevel("Loading");
    }
}
