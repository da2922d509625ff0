/*
 * Scene singleton that exposes three assignable transforms, T1 to T3.
 */
using UnityEngine;
 
/// <summary>
/// 标识类
/// </summary>
public class Marker : MonoBehaviourSingleton<Marker>
{
    public Transform T1;
    public Transform T2;
    public Transform T3;
}
