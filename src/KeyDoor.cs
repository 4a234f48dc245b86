using UnityEngine;

/// <summary>
/// The door that touching Key opens: Door() takes it out of the level.
/// </summary>
public class KeyDoor : MonoBehaviour
{
    public void Door()
    {
        Destroy(gameObject);
    }
}
