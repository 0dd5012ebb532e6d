/*
 * A MonoBehaviour whose Start and Update methods are both empty.
 */
using UnityEngine;
public class ChatTextList : MonoBehaviour
{


    void Start()
    {
    }

    void Update()
    {
    }
}
