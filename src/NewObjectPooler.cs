/*
 * Keeps a growing list of copies of one prefab under this object. GetPooledGameObject hands back
 * the first inactive copy, or instantiates and stores a new one, and Reset deactivates every copy
 * so a list can be rebuilt from the start.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 对象池：列表界面（邮件、任务、背包……）的每一行都从这里取，用完不销毁，只隐藏。
/// </summary>
public class NewObjectPooler : MonoBehaviour {

    public GameObject pooledObject;//池中对象的预设

    private List<GameObject> pooledObjects = new List<GameObject>();

    /// <summary>
    /// 隐藏池中所有对象，下次刷新列表时重新取用
    /// </summary>
    public void Reset()
    {
        for (int i = 0; i < pooledObjects.Count; i++)
        {
            pooledObjects[i].SetActive(false);
        }
    }

    /// <summary>
    /// 取一个隐藏的对象；都在用时用预设新建一个，放在池的节点下
    /// </summary>
    public GameObject GetPooledGameObject()
    {
        for (int i = 0; i < pooledObjects.Count; i++)
        {
            if (!pooledObjects[i].activeSelf)
            {
                // The copy comes back still inactive, so until the caller activates it, the next
                // call returns this same copy.
                return pooledObjects[i];
            }
        }
        GameObject go = Instantiate(pooledObject);
        go.transform.SetParent(transform, false);
        pooledObjects.Add(go);
        return go;
    }
}
