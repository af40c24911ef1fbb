/*
 * Page indicator dot whose highlight child object is toggled on or off.
 */
using UnityEngine;

public class DotItem : MonoBehaviour
{
    public GameObject activeObj;

    public void SetActive(bool flag)
    {
        activeObj.SetActive(flag);
    }
}
