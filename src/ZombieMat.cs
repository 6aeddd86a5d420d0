/*
 * Swaps every listed skinned renderer to one shared material when ZombieCreator calls MakeReal.
 */
using UnityEngine;

public class ZombieMat : MonoBehaviour
{
    public SkinnedMeshRenderer[] colorHolders;
    public Material mat;

    public void MakeReal()
    {
        for (int i = 0; i < colorHolders.Length; i++)
        {
            colorHolders[i].material = mat;
        }
    }
}
