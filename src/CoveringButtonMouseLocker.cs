using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class CoveringButtonMouseLocker: Button
{
    /// <summary>
    /// Base press handling is not called, so this button only captures the cursor.
    /// </summary>
    public override void OnPointerDown( PointerEventData eventData )
    {
        // The mouse should: be hidden and locked to game window for the fast paced intense spacefights.
        if( Cursor.lockState != CursorLockMode.Locked )
        {
            Cursor.lockState = CursorLockMode.Locked;
        }
        if( Cursor.visible )
        {
            Cursor.visible = false;
        }
    }
}
