/*
 * Plays an optional clip through the sound manager when a pointer presses this UI object and
 * another when the click completes; a null clip leaves that event silent.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ButtonSound : MonoBehaviour, IPointerDownHandler, IPointerClickHandler {
    public AudioClip pressSound;
    public AudioClip releaseSound;
    
    // Implement IPointerDownHandler interface.
    public void OnPointerDown(PointerEventData eventData) {
        if(pressSound != null) {
            MonoSingleton<SoundManager>.Instance.Play(pressSound);
        }
    }

    // Implement IPointerClickHandler interface.
    public void OnPointerClick(PointerEventData eventData) {
        if(releaseSound != null) {
            MonoSingleton<SoundManager>.Instance.Play(releaseSound);
        }
    }
}
