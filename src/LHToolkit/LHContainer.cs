/*
 * Runs an interactive locked container: while an object whose tag matches the activator's is
 * inside this object's trigger, Update turns a short screen tap or a CF2Input button press into
 * Activate, and OnGUI draws centred icons, captions and a prompt. The activatorDetected flag
 * carries the shared state: trigger callbacks and ManualActivate set it, and Activate clears it.
 * When the container is locked, Activate clones lockObj, passes this transform and the activator
 * to the clone's lock component, then deactivates both the activator and this object. When it is
 * unlocked, Activate invokes the listed receivers by SendMessage. Start must run first so
 * requiredTool is read from lockObj.
 */
using UnityEngine;

namespace LHToolkit
{
	public class LHContainer : MonoBehaviour
	{
		/// <summary>
		/// Picks which path Activate takes (spawn the lock or send activateFunctions) and whether
		/// OnGUI shows the locked or unlocked icon and captions.
		/// </summary>
		public bool locked = true;
		/// <summary>
		/// Template cloned by Activate. If it is null while locked, Activate plays soundLocked
		/// instead.
		/// </summary>
		public Transform lockObj;

		public string lockedCaption = "Locked Door";
		public string unlockedCaption = "Open Door";
		public GUISkin guiSkin;
		public Texture2D lockedIcon;
		public Texture2D unlockedIcon;
		/// <summary>
		/// Size of every label rect. With a 1920x1080 screen and 300x100, the caption rect starts
		/// at (810, 490) and the prompt one captionHeight lower at (810, 590).
		/// </summary>
		public float captionWidth =  300;
		public float captionHeight = 100;

		public AudioClip soundLocked;
		public AudioClip soundActivate;

		public string activatorTag = "Player";
		public string activateButton = "Fire1";
		public float detectDistance = 3;
		public float detectAngle = 180;

		/// <summary>
		/// Each entry names a receiver and a method that Activate calls by SendMessage once the
		/// container is unlocked.
		/// </summary>
		[System.Serializable]
		public class ActivateFunctions
		{
			public Transform Reciever;
			public string FunctionName;
		}
		public ActivateFunctions[] activateFunctions;

		[System.Serializable]
		public class FailFunctions
		{
			public Transform reciever;
			public string functionName;
		}
		public FailFunctions[] failFunctions;

		public AnimationClip[] activateAnimations;
		/// <summary>
		/// An empty value means no tool is needed. Start fills it from the lock component.
		/// </summary>
		internal string requiredTool = string.Empty;

		public int animationIndex = 0;
		/// <summary>
		/// Must be assigned, because both trigger callbacks read its tag and Activate reads its
		/// state and position.
		/// </summary>
		public GameObject activator;

		/// <summary>
		/// Gates both input handling in Update and all drawing in OnGUI.
		/// </summary>
		internal bool activatorDetected;

		private string controlsType = string.Empty;
		internal int requiredToolIndex = 0;
		internal int index = 0;

		public static int picksLeft = 20;

		/// <summary>
		/// Holds Time.time when touch 0 began. A touch that began at 10.0 and ended at 10.25 gives
		/// 0.25 &lt; 0.3, which counts as a tap.
		/// </summary>
		private float timeSinceTap = 0;

		public void Start()
		{
			// Fixed to "android", so Update takes the mobile branch.
			controlsType = "android";
			print("android");

			if (lockObj)
			{
				// The first of the four lock types found on lockObj supplies the tool. If none is
				// found, requiredTool stays empty.
				if (lockObj.GetComponent<LHLock>()) requiredTool = lockObj.GetComponent<LHLock>().requiredTool;
				else if (lockObj.GetComponent<LHSafeLock>()) requiredTool = lockObj.GetComponent<LHSafeLock>().requiredTool;
				else if (lockObj.GetComponent<LHBombLock>()) requiredTool = lockObj.GetComponent<LHBombLock>().requiredTool;
				else if (lockObj.GetComponent<LHPanelLock>()) requiredTool = lockObj.GetComponent<LHPanelLock>().requiredTool;
			}
		}

		public void Update()
		{
			if (activatorDetected)
			{
				if (controlsType == "android" || controlsType == "iphone")
				{
					// Mobile input
					if (Input.touchCount > 0)
					{
						// Register the tap start time 
						if (Input.GetTouch(0).phase == TouchPhase.Began)
						{
							timeSinceTap = Time.time;
						}

						if (Input.GetTouch(0).phase == TouchPhase.Ended && (Time.time - timeSinceTap < 0.3f))
						{
							// Tap detected
							Activate();
						}
					}

					if (ControlFreak2.CF2Input.GetButtonDown(activateButton))
					{
						print ("Pressed1");
						Activate();
					}
				}
				else
				{
					// Standard input
					if (!string.IsNullOrEmpty(activateButton))
					{
						if (ControlFreak2.CF2Input.GetButtonDown(activateButton))
						{
						print ("Pressed2");
							Activate();
						}
					}
					else
					{
						// With no button name, Activate runs on every frame in which the activator
						// is detected.
						Activate();
					}
				}
			}
		}

		public void OnTriggerEnter(Collider other)
		{
			// Compares tags rather than objects, so any collider carrying the activator's tag
			// counts.
			if (other.tag == activator.tag)
			{
				activatorDetected = true;
			}
		}

		public void OnTriggerExit(Collider other)
		{
			if (other.tag == activator.tag)
			{
				activatorDetected = false;
			}
		}

		/// <summary>
		/// Sets detection without a trigger event, so the next Update input and the OnGUI prompt
		/// work as if the activator had entered.
		/// </summary>
		public void ManualActivate()
		{
			activatorDetected = true;
		}

		public void AnimateContainer()
		{
			if (transform.parent != null)
            { 
				// Requires the parent to carry a DoorScript component.
				transform.parent.GetComponent<DoorScript>().OpenDoor();
            }
		}

		public void StopAnimation()
		{
			if (GetComponent<Animation>())
			{
				GetComponent<Animation>().Stop();
			}
		}

		public void FailActivate()
		{
			foreach (var item in failFunctions)
			{
				// Entries with a missing receiver or an empty name are skipped.
				if (item.reciever && !string.IsNullOrEmpty(item.functionName))
				{
					item.reciever.SendMessage(item.functionName);
				}
			}
		}

		public void OnGUI()
		{
			GUI.skin = guiSkin;

			if (activatorDetected)
			{
				if (locked)
				{
					if (lockedIcon)
					{
						GUI.DrawTexture(new Rect(Screen.width * 0.5f - lockedIcon.width * 0.5f, Screen.height * 0.5f - lockedIcon.height * 0.5f, lockedIcon.width, lockedIcon.height), lockedIcon);
					}

					if (lockedCaption != string.Empty)
					{
						GUI.Label(new Rect(Screen.width * 0.5f - (captionWidth * 0.5f), Screen.height * 0.5f - (captionHeight * 0.5f), captionWidth, captionHeight), lockedCaption);
					}

					// Is required tool assigned to container?
					if (CheckRequiredTool() || requiredTool == string.Empty)
					{
						// Activate button assigned and lock defined?
						if (!string.IsNullOrEmpty (activateButton) && lockObj)
						{
							// The prompt sits one captionHeight below the caption.
							GUI.Label (new Rect (Screen.width * 0.5f - (captionWidth * 0.5f), Screen.height * 0.5f + (captionHeight * 0.5f), captionWidth, captionHeight), "Press " + activateButton + " to unlock");
						}
					}
					else
					{
						// Activate button assigned and lock defined?
						if (!string.IsNullOrEmpty (activateButton) && lockObj)
						{
							GUI.Label (new Rect (Screen.width * 0.5f - (captionWidth * 0.5f), Screen.height * 0.5f + (captionHeight * 0.5f), captionWidth, captionHeight), "You don't have " + requiredTool);
						}
					}
				}
				else
				{
					if (unlockedIcon)
					{
						GUI.DrawTexture(new Rect(Screen.width * 0.5f - unlockedIcon.width * 0.5f, Screen.height * 0.5f - unlockedIcon.height * 0.5f, unlockedIcon.width, unlockedIcon.height), unlockedIcon);
					}

					if (unlockedCaption != string.Empty)
					{
						GUI.Label(new Rect(Screen.width * 0.5f - (captionWidth * 0.5f), Screen.height * 0.5f - (captionHeight * 0.5f), captionWidth, captionHeight), unlockedCaption);
					}

					if (activateButton != string.Empty && lockObj)
					{
						GUI.Label(new Rect(Screen.width * 0.5f - (captionWidth * 0.5f), Screen.height * 0.5f + (captionHeight * 0.5f), captionWidth, captionHeight), "Press " + activateButton + " to open");
					}
				}
			}
		}

		/// <summary>
		/// Container can be activated from child button gameobject
		/// </summary>
		public void Activate()
		{
			if (locked)
			{
				if (lockObj)
				{
					// Cleared first so input and GUI stop. The failure branch restores it.
					activatorDetected = false;

					if (activator.activeSelf)
					{
						// CheckRequiredTool always returns true.
						if (CheckRequiredTool() || requiredTool == string.Empty)
						{
							// Spawn lock
							Transform tempLock = Instantiate(lockObj, activator.transform.position +
                                Vector3.down * 190, Quaternion.identity);

							// The clone is placed 190 units below the activator. Only the first
							// matching lock type receives this container and the activator.
							if (tempLock.GetComponent<LHLock>())
							{
								tempLock.GetComponent<LHLock>().lockParent = transform;
								tempLock.GetComponent<LHLock>().activator = activator;
							}
							else if (tempLock.GetComponent<LHSafeLock>())
							{
								tempLock.GetComponent<LHSafeLock>().lockParent = transform;
								tempLock.GetComponent<LHSafeLock>().activator = activator;
							}
							else if (tempLock.GetComponent<LHBombLock>())
							{
								tempLock.GetComponent<LHBombLock>().lockParent = transform;
								tempLock.GetComponent<LHBombLock>().activator = activator;
							}
							else if (tempLock.GetComponent<LHPanelLock>())
							{
								tempLock.GetComponent<LHPanelLock>().lockParent = transform;
								tempLock.GetComponent<LHPanelLock>().activator = activator;
							}


							// Both objects are deactivated only after the clone holds its
							// references to them.
							activator.SetActive(false);
							gameObject.SetActive(false);
						}
						else
						{
							print("You don't have any " + requiredTool);
							activatorDetected = true;
							GetComponent<AudioSource>().PlayOneShot(soundLocked);
						}
					}
				}
				else
				{
					print("This container can't be unlocked");
					GetComponent<AudioSource>().PlayOneShot(soundLocked);
				}
			}
			else
			{
				foreach (var item in activateFunctions)
				{
					// Only a null name is skipped here. An empty string is still sent.
					if (item.Reciever && item.FunctionName != null)
					{
						item.Reciever.SendMessage(item.FunctionName);
					}
				}
			}
		}

		public bool CheckRequiredTool()
		{
			return true;
		}

		/// <summary>
		/// Called by message. Ends the game through GameManager with argument 0.
		/// </summary>
		public void AlarmSetOn()
        {
			GameManager.Instance.GameLoose(0);
		}

		public void OnObjectiveComplete()
		{
			GameManager.Instance.ObjectiveComplete();
		}

		/// <summary>
		/// Deactivates the object rather than destroying it.
		/// </summary>
		public void DstroyObject()
        {
			gameObject.SetActive(false);
		}
	}
}
