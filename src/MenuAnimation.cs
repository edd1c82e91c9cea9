/*
 * Plays an intro fly-through before the main menu. The camera goes through points 1 to 5: it turns
 * toward each point and moves forward until it is within a stop distance, then a coroutine waits
 * and moves the step counter on. At the same time, three messages are typed into a label one
 * character per frame. A click, a touch or a flag from the shop, gameplay or settings skips
 * straight to the menu, and the static menuGUI flag records that the menu is showing.
 */
using UnityEngine;
using System.Collections;




public class MenuAnimation : MonoBehaviour 
{
	/// <summary>
	/// This flag is static, so its value carries across scenes. Start sets it again from other
	/// controllers' flags, and while it is true Update keeps the camera at point1.
	/// </summary>
	public static bool menuGUI = false;
	private Vector3 scale;
	
	public Transform point1;
	public Transform point2;
	public Transform point3;
	public Transform point4;
	public Transform point5;
	float distance;
	
	public GameObject point2dog1;
	public GameObject point2dog2;
	public GameObject point3dog1;
	public GameObject point3dog2;
	public GameObject point3dog3;
	public GameObject point4zombie1;
	public GameObject point4zombie2;
	public GameObject point4zombie3;
	public GameObject point4zombie4;
	
	
	private float originalWidth = 1024.0f;
	private float originalHeight = 768.0f;
	/// <summary>
	/// Current step of the camera path, from 1 to 5. Only the waitfor coroutines change it.
	/// </summary>
	private int no=1;
	
	#region TextValues
	string message1 = "Your Jungle Camp is in \ndanger.";
	string message2 = "Infected Dogs and Zombies \nknow you are here.";
	string message3 = "Run if you can!";
	/// <summary>
	/// Text typed so far. While the intro runs, Update copies it into m_label each frame.
	/// </summary>
	private string currentWord = string.Empty;
	public float letterPause = 0.001f;
	#endregion
	
	[SerializeField]
	private UILabel m_label;
	
	[SerializeField]
	private UILabel m_enhanceBrightnessLabel;
	
	[SerializeField]
	private GameObject m_mainMenu;
	
	private Transform m_mainCameraTransform;
	
	/// <summary>
	/// Picks which message to type, from 1 to 3. isCalled makes sure each message's coroutine
	/// starts only once, and the waitfor coroutines clear isCalled to start the next one.
	/// </summary>
	private int textno = 1;
	/// <summary>
	/// These flags let waitforone and waitforthree switch the text only once, because those
	/// coroutines are started again on every frame the camera stays near its point.
	/// </summary>
	private bool textshow = true;
	private bool textshow2 = true;
	private bool isCalled;
	
	#region Awake

	void Awake()
	{
		m_mainCameraTransform = Camera.main.transform;
	}
	#endregion
	
	#region Start

	void Start()
	{

		no = 1;
		textno = 1;
		menuGUI = false;
		textshow = true;
		textshow2 = true;

		// Coming back from the shop, gameplay or settings skips the intro. These static flags are
		// read as they are when this Start runs.
		if(ShopController.shopLevel)
		{
			menuGUI = true;
		}else if(GUIController.gameplayLevel)
		{
			menuGUI = true;
		}else if (SettingsController.settingLevel)
		{
			menuGUI = true;
		}else
		{
			menuGUI = false;
		}

	}
	
	#endregion
	

	
	private IEnumerator TypeText1()
	{
		foreach (char letter in message1.ToCharArray())
		{
			currentWord += letter;
			// Yielding 0 waits one frame, so a message appears one letter per frame.
			yield return 0;
		}
	}
	private IEnumerator TypeText2()
	{
		foreach (char letter in message2.ToCharArray())
		{
			currentWord += letter;
			yield return 0;
		}
	}
	private IEnumerator TypeText3()
	{
		foreach (char letter in message3.ToCharArray())
		{
			currentWord += letter;
			yield return 0;
		}
	}
	
	#region Update

	void Update()
	{
		if(!menuGUI)
		{
			if(textno == 1)
			{
				if(!isCalled)
				{
					isCalled = true;
					StartCoroutine(TypeText1());
				}
			}else if(textno == 2)
			{
				if(!isCalled)
				{
					isCalled = true;
					StartCoroutine(TypeText2());
				}
			}else if(textno == 3)
			{
				if(!isCalled)
				{
					isCalled = true;
					StartCoroutine(TypeText3());
				}
			}

		}

		// A click or touch skips the intro. ShowMainMenu sets menuGUI, so the menuGUI block below
		// moves the camera to point1 in the same frame.
		if (Input.GetMouseButtonDown(0))
		{
			ShowMainMenu();
		}
		
		if(Input.touchCount > 0)
		{
			ShowMainMenu();
		}
		
		if(menuGUI)
		{
			// This runs every frame while the menu shows. It keeps the camera at point1, keeps the
			// dogs and zombies hidden and calls ShowMainMenu again each time.
			m_mainCameraTransform.position = point1.position;
			m_mainCameraTransform.rotation = point1.rotation;
			point2dog1.SetActive(false);
			point2dog2.SetActive(false);
			point3dog1.SetActive(false);
			point3dog2.SetActive(false);
			point3dog3.SetActive(false);
			point4zombie1.SetActive(false);
			point4zombie2.SetActive(false);
			point4zombie3.SetActive(false);
			point4zombie4.SetActive(false);
			ShowMainMenu();
		}
		if(!menuGUI)
		{
			
			if(no==1)
			{
			   distance = (point1.position - m_mainCameraTransform.position).magnitude;

				
				// Steps 1 and 3 aim from this object's own position, while steps 2, 4 and 5 aim
				// from the camera's position.
				if(distance>2f)
				{
					Vector3 direction = point1.position - this.transform.position;
					
					
					// The Slerp factor of 2*deltaTime turns the camera by a fraction of the
					// remaining angle each frame, about 1/30 at 60 fps. Meanwhile the camera moves
					// 3.5 units per second along its current forward direction, so its path curves
					// toward the target.
					m_mainCameraTransform.rotation = Quaternion.Slerp(m_mainCameraTransform.rotation,
					                                                 Quaternion.LookRotation(direction), 
					                                                 2 * Time.deltaTime);
					      m_mainCameraTransform.position += m_mainCameraTransform.forward * 
					                                                 3.5f * Time.deltaTime;
				}else{
					// This coroutine is started on every frame the camera is within 2 units,
					// because no stays at 1 for 3 seconds. Each copy sets no to 2 when it ends.
					StartCoroutine(waitforone());
				}
				

			}
			if(no==2)
			{
				distance = (point2.position - m_mainCameraTransform.position).magnitude;
				
				
				// The stop distance is 2 units for point1, 5 units for points 2 to 4 and 1 unit
				// for point5.
				if(distance>5f)
				{
					Vector3 direction = point2.position - m_mainCameraTransform.position;
					
					
					m_mainCameraTransform.rotation = Quaternion.Slerp(m_mainCameraTransform.rotation,
					                                                 Quaternion.LookRotation(direction), 
					                                                 2 * Time.deltaTime);
					m_mainCameraTransform.position += m_mainCameraTransform.forward * 
					                                                 3.5f * Time.deltaTime;
				}else{
					StartCoroutine(waitfortwo());
				}
				
			}
			if(no==3)
			{
				distance = (point3.position - m_mainCameraTransform.position).magnitude;
				
				
				if(distance>5)
				{
					Vector3 direction = point3.position - this.transform.position;
					
					
					m_mainCameraTransform.rotation = Quaternion.Slerp(m_mainCameraTransform.rotation,
					                                                 Quaternion.LookRotation(direction), 
					                                                 2 * Time.deltaTime);
					// From step 3 onward the camera moves faster, at 4.5 units per second.
					m_mainCameraTransform.position += m_mainCameraTransform.forward * 
					                                                 4.5f * Time.deltaTime;
				}else{
					StartCoroutine(waitforthree());
				}
				
			}
			if(no==4)
			{
				distance = (point4.position - m_mainCameraTransform.position).magnitude;
				
				
				if(distance>5)
				{
					Vector3 direction = point4.position - m_mainCameraTransform.position;
					
					
					m_mainCameraTransform.rotation = Quaternion.Slerp(m_mainCameraTransform.rotation,
					                                                 Quaternion.LookRotation(direction), 
					                                                 2 * Time.deltaTime);
					m_mainCameraTransform.position += m_mainCameraTransform.forward * 
					                                                 4.5f * Time.deltaTime;
				}else{
					StartCoroutine(waitforfour());
				}
				
			}
			if(no==5)
			{
				
				distance = (point5.position - m_mainCameraTransform.position).magnitude;
				
				
				if(distance>1)
				{
					Vector3 direction = point5.position - m_mainCameraTransform.position;
					
					
					m_mainCameraTransform.rotation = Quaternion.Slerp(m_mainCameraTransform.rotation,
					                                                  Quaternion.LookRotation(direction), 
					                                                  2 * Time.deltaTime);
					m_mainCameraTransform.position += m_mainCameraTransform.forward * 
						                                                 4.5f * Time.deltaTime;
				}else
				{
					// Getting within 1 unit of point5 ends the intro and hides the remaining
					// zombies.
					MenuAnimation.menuGUI = true;
					point4zombie1.SetActive(false);
					point4zombie2.SetActive(false);
					point4zombie3.SetActive(false);
					point4zombie4.SetActive(false);
					ShowMainMenu();
				}
				

			}
		}
		if(!menuGUI)
		{
			// The label follows currentWord only while the intro runs. After that, ShowMainMenu
			// keeps the label blank.
			m_label.text = currentWord;
			
		}
	}
	
	#endregion
	
	#region Waitfor something

	IEnumerator waitforone()
		{
		
	
			yield return new WaitForSeconds(3f);
			if(textshow == true)
			{
				currentWord = string.Empty;
				this.textno = 2;
				this.isCalled = false;
				this.textshow = false;
			}
			no=2;
		
		}

		IEnumerator waitfortwo()
		{
				yield return new WaitForSeconds(2f);

				no=3;
		}

		IEnumerator waitforthree()
		{

				// Hides the point2 dogs at once, before the wait, every time this coroutine
				// starts.
				point2dog1.SetActive(false);
				point2dog2.SetActive(false);
				yield return new WaitForSeconds(2f);
			if(textshow2 == true)
			{
				currentWord = string.Empty;
				this.textno = 3;
				this.isCalled = false;
				this.textshow2 = false;
			}
				no=4;
		}

		IEnumerator waitforfour()
		{

				// Hides the point3 dogs before the 3 second wait that leads to step 5.
				point3dog1.SetActive(false);
				point3dog2.SetActive(false);
				point3dog3.SetActive(false);
				yield return new WaitForSeconds(3f);
				no=5;
			
		
		}
	#endregion




		


	private void ShowMainMenu ()
	{
		// Once menuGUI is true, Update calls this every frame, so these steps are applied again on
		// each frame.
		MenuAnimation.menuGUI = true;
		m_label.text = string.Empty;
		m_enhanceBrightnessLabel.text = string.Empty;
		NGUITools.SetActive( m_mainMenu, true );
	}
}
