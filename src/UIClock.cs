using UnityEngine;

public class UIClock : MonoBehaviour
{
  private GameObject m_ClockPointer;
  private RestCoin m_RestCoin;

  public readonly Vector3 ROT_AXIS = new Vector3( 0.0f, 0.0f, 1.0f );



	// Use this for initialization
	void Awake()
	{
		m_ClockPointer = GameObject.Find( "pusher_time2" );
    m_RestCoin = GameObject.Find("rest_coin").GetComponent<RestCoin>();

	} // void Awake()

  void Start() {

  } // void Start();

	// Update is called once per frame
	void Update()
	{
    // Full turn per recovery cycle, negative so the hand turns clockwise; a ratio of 0.25 gives
    // -90 degrees.
    float rx = (-360) * m_RestCoin.GetRecoverTimeRatio() ;

		Quaternion q = Quaternion.AngleAxis( rx, ROT_AXIS );
		// Sets world rotation, so any rotation on the parent is overwritten rather than combined.
		m_ClockPointer.transform.rotation = q;

	} // void Update()

}
