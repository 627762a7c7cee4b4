/*
 * At Start, merges every mesh under this object into one mesh per material and destroys the
 * original objects. Meshes are grouped by material name. Each group becomes a new object named
 * after its material under a "Combine" child, with shadow casting off.
 */
using System.Collections.Generic;
using UnityEngine;
public class CombineMesh : MonoBehaviour
{
    void Start()
    {
        MeshFilter[] meshFilters = this.gameObject.GetComponentsInChildren<MeshFilter>();
        Dictionary<string, Material> matDic = new Dictionary<string, Material>();
        Dictionary<string, List<CombineInstance>> matGroup = new Dictionary<string, List<CombineInstance>>();

        for (int i = 0; i < meshFilters.Length; i++)
        {
            //初始化Combine信息
            CombineInstance combine = new CombineInstance();
            combine.mesh = meshFilters[i].mesh;
            //变换Combine矩阵
            combine.transform = meshFilters[i].transform.localToWorldMatrix;

            //读取该mesh的材质，若材质不同则放入到不同的组中
            Material mat = meshFilters[i].GetComponent<MeshRenderer>().sharedMaterial;
            // Grouping keys on the name, so distinct materials that share a name are merged and
            // drawn with the first one seen; two "Wall" meshes and one "Floor" mesh give objects
            // "Wall" and "Floor".
            if (!matDic.ContainsKey(mat.name))
            {
                matDic.Add(mat.name, mat);
            }

            if (matGroup.ContainsKey(mat.name))
            {
                matGroup[mat.name].Add(combine);
            }
            else
            {
                List<CombineInstance> tempList = new List<CombineInstance>();
                tempList.Add(combine);
                matGroup[mat.name] = tempList;
            }

            // Destroy is deferred to the end of the frame, so children of an object destroyed here
            // can still be read later in this loop.
            Destroy(meshFilters[i].gameObject);//取消原来的子物体
        }

        GameObject root = new GameObject("Combine");
        root.transform.parent = this.transform;
        //遍历每一个材质，以对应的Combine信息生成mesh给每个材质构建出最优的mesh
        foreach (var kv in matDic)
        {
            GameObject go = new GameObject(kv.Key);
            go.transform.parent = root.transform;
            MeshFilter meshFilter = go.AddComponent<MeshFilter>();
            meshFilter.mesh = new Mesh();
            meshFilter.mesh.CombineMeshes(matGroup[kv.Key].ToArray(), true);//把具有相同材质的mesh合并

            MeshRenderer meshRenderer = go.AddComponent<MeshRenderer>();

            //材质赋值
            meshRenderer.sharedMaterial = kv.Value;
            meshRenderer.castShadows = false;
            meshRenderer.receiveShadows = true;
        }
    }
}
