using System;
using UnityEngine;

// A touch control that the car controller reads.
[System.Serializable]
public class BtControl : MonoBehaviour
{
}
