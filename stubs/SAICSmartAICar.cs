// Stand-in for the AI-car asset's SAICSmartAICar: the scripts only remove it from the thief's car.
using UnityEngine;

public class SAICSmartAICar : MonoBehaviour
{
}
