using UnityEngine;

/// <summary>
/// The door that touching Key2 opens: Door() takes it out of the level.
/// </summary>
public class Door2 : MonoBehaviour
{
    public void Door()
    {
        Destroy(gameObject);
    }
}
