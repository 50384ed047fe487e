/*
 * Empty behaviour: its Start and Update do nothing.
 */
using UnityEngine;

public class Transforming : MonoBehaviour {
void Start () {
}

void Update () {

}
}
