using UnityEngine;
using UnityEngine.EventSystems;

public class CustomTouchPadDrag : MonoBehaviour, IDragHandler {
				
				FPSController fpsMotor;
				Vector2 dragDelta;
				public float TouchSensMult = 0.05f;
				
				void Awake(){
							
							// fpsMotor is looked up only in this scene; in any other scene it
							// stays null and Update does not aim.
							if (Application.loadedLevelName == "S1_GamePlay") {
										fpsMotor = GameObject.FindGameObjectWithTag ("Player").GetComponent<FPSController> ();
							}
							
				}
				
				void Update () {
					if (fpsMotor != null) {
						fpsMotor.Aim (dragDelta * TouchSensMult);
					}
					// Cleared every frame so a drag only aims once; with no new OnDrag the camera
					// stops turning instead of repeating the last delta.
					dragDelta = Vector2.zero;
				}
				

				public void OnDrag (PointerEventData data) {
								// Keeps only the latest pointer delta of the frame, so two drag
								// events in one frame do not add up.
								dragDelta = data.delta;
				}
				
}
