using UnityEngine;

/// <summary>
/// A menu that opens and closes through its Animator
/// </summary>
public class Menu : MonoBehaviour {

    public bool IsOpen {
        get {
            return GetComponent<Animator>().GetBool("IsOpen");
        }
        set {
            GetComponent<Animator>().SetBool("IsOpen", value);
        }
    }
}
