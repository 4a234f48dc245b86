using UnityEngine;

/// <summary>
/// The door that touching Key3 opens: Door() takes it out of the level.
/// </summary>
public class Door3 : MonoBehaviour
{
    public void Door()
    {
        Destroy(gameObject);
    }
}
