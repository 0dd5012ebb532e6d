/*
 * Merges the meshes of this object and its children into one new mesh on this object's MeshFilter,
 * with each part's world transform baked into its vertices, then hides the source objects.
 */
using UnityEngine;

[RequireComponent(typeof(MeshRenderer))]
[RequireComponent(typeof(MeshFilter))]

public class MeshCombine : MonoBehaviour
{
    private bool isMashCombine = false;
    private void Start()
    {
        MashCombineFunc();
    }

    public void MashCombineFunc()
    {
        if (isMashCombine)
            return ;

        MeshFilter[] meshFilters = GetComponentsInChildren<MeshFilter>();
        CombineInstance[] combine = new CombineInstance[meshFilters.Length];

        for (int i = 0; i < meshFilters.Length; i++)
        {
            combine[i].mesh = meshFilters[i].sharedMesh;
            combine[i].transform = meshFilters[i].transform.localToWorldMatrix;
            meshFilters[i].gameObject.active = false;
        }

        transform.GetComponent<MeshFilter>().mesh = new Mesh();
        transform.GetComponent<MeshFilter>().mesh.CombineMeshes(combine);
       
        // GetComponentsInChildren includes this object's own filter, so the loop deactivated it
        // too; this turns it back on so the merged mesh shows.
        transform.gameObject.active = true;
    }
}
