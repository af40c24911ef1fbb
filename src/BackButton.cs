/*
 * Registers its object with the back-button manager while enabled. On a back press it invokes
 * onClick on the Button of its target, which defaults to its own object.
 */
using UnityEngine;
using UnityEngine.UI;

public class BackButton : MonoBehaviour {

    public GameObject target;

    void Awake () {
        if (target == null) {
            target = gameObject;
        }
    }

    public void OnClickBack() {
        Button button = target.GetComponent<Button>();
        if (button != null) {
            button.onClick.Invoke();
        }
    }

    private void OnEnable()
    {
        BackButtonManager.Instance.AddButton(this);
    }

    private void OnDisable()
    {
        BackButtonManager.Instance.RemoveButton(this);
    }
}
