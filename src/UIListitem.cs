/*
 * Row marker; UIList reads its BoxCollider size and wires its UIDragScrollView.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
[RequireComponent(typeof(UIDragScrollView))]
public class UIListitem : MonoBehaviour {

    void Start() {

    }

}
