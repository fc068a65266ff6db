/*
 * Tints this object's mesh once at Awake by setting the "_Color" property of its renderer's
 * material to the Inspector colour.
 */
using UnityEngine;

public class ChangeColor : MonoBehaviour
{
    public Color color;

    void Awake()
    {
        this.transform.GetComponent<MeshRenderer>().material.SetColor("_Color", color);
    }
}
