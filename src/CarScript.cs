/*
 * Tracks the car's driving stats each frame and turns them into UI readouts and coin rewards.
 * Update runs three sections in turn. One adds distance travelled while speed exceeds 2. One
 * measures drift distance while the RCC controller reports drifting. One measures jump distance
 * while all four wheels are off the ground. Drifts and jumps show a rating and a coin count while
 * under way; once they end, they feed GameManager totals, per-car bests in SaveData and SaveData
 * coins, then reset.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
public class CarScript : MonoBehaviour
{
    public Text distance;
    public Text JumpDist;
    /// <summary>
    /// Set true whenever no drift is running, so the first drifting frame re-anchors DriftPos at
    /// the current position instead of where the last drift ended.
    /// </summary>
    public bool temp;
    Vector3 lastPos;
    Vector3 DriftPos;
    public float meters;
    public float DriftMeters;
    public float TotalDrift;

    public bool drifOn;
    public GameObject driftMeter;
    public GamePlayWork GP;
    public float FillBarVal;
    public bool Jump;
    public float JumpVal;
    public int DriftReward, JumpReward;
    Vector3 DistPos;
    public bool UpdateVal = true;
    WheelHit hit;
    void Awake()
    {
        // Seeding both anchors at spawn keeps the first frame's distance steps near zero.
        DistPos = transform.position;
        DriftPos = transform.position;
    }   
    private void Start() 
    {
        
    }
    void Update()
    {

        #region Distance calculator
        if (gameObject.GetComponent<RCC_CarControllerV3>().speed > 2)
        {
            // Adds this frame's straight-line step; DistPos is refreshed every frame below, even
            // at low speed, so slow creeping is dropped rather than banked for later.
            meters += Vector3.Distance(transform.position, DistPos);
            GameManager.Instance.TotalDistance = meters;
           
        }
        DistPos = transform.position;
        #endregion
        #region Drift
        if (GetComponent<RCC_CarControllerV3>().driftingNow)
        {
            distance.gameObject.SetActive(true);
            if(temp)
            {
                DriftPos = transform.position;
                temp = false;
            }
             DriftMeters += Vector3.Distance(transform.position, DriftPos);
            distance.text = Mathf.RoundToInt(DriftMeters).ToString(); 
            // Ratings stop at 300: past that the label keeps whatever text it last had, and a
            // drift of exactly 0 sets none.
            if (DriftMeters > 0 && DriftMeters <= 50)
            {
                distance.transform.GetChild(0).GetComponent<Text>().text = "Good Drift";
            }
            else if (DriftMeters > 50 && DriftMeters <= 100)
            {
                distance.transform.GetChild(0).GetComponent<Text>().text = "Nice Drift";
            }
            else if (DriftMeters > 100 && DriftMeters <= 200)
            {
                distance.transform.GetChild(0).GetComponent<Text>().text = "Awesome Drift";
            }
             else if (DriftMeters > 200 && DriftMeters <= 300)
            {
                distance.transform.GetChild(0).GetComponent<Text>().text = "Amazing Drift";
            }
            if(DriftMeters>20)
            {
                distance.transform.GetChild(1).gameObject.SetActive(true);
                // The reward is one coin per metre, rounded: a 57.4 m drift shows and later pays
                // 57 coins.
                DriftReward = Mathf.RoundToInt(DriftMeters);
                distance.transform.GetChild(1).GetComponent<Text>().text = DriftReward.ToString() + " Coins";
            }
            

            // Moving the anchor each frame makes DriftMeters the path length of the drift, not the
            // straight distance from its start.
            DriftPos = transform.position;
            
            UpdateVal = true;
        }
        else
        {
            // This branch runs on every non-drifting frame; after the first one, DriftMeters,
            // DriftReward and FillBarVal are zero, so the additions below add nothing more.
            TotalDrift += DriftMeters;
            if (UpdateVal)
            {
                UpdateVal = false;
                // UpdateVal limits the fill tween to the first frame after a drift. Example:
                // TotalDrift 150 with LevelDrift 300 tweens the bar to 0.5 over 0.15 s.
                FillBarVal = TotalDrift / GameManager.Instance.LevelDrift;
                GP.driftMeter.transform.GetChild(0).gameObject.GetComponent<Image>().DOFillAmount(FillBarVal, 0.15f);
            }

            temp = true;
            GameManager.Instance.TotalDrift += DriftMeters;
            // Compared as a float but stored rounded, so a 57.4 m drift over a best of 57 stores
            // 57 again.
            if (DriftMeters > SaveData.Instance.CarData[GameManager.Instance.CurrentPlayer].BestDrift)
            {
                SaveData.Instance.CarData[GameManager.Instance.CurrentPlayer].BestDrift = Mathf.RoundToInt(DriftMeters);
            }
            DriftMeters = 0;
            FillBarVal = 0;
            distance.gameObject.SetActive(false);
            distance.transform.GetChild(1).GetComponent<Text>().text = "0 Coins";
            distance.transform.GetChild(1).gameObject.SetActive(false);
            // Coins are banked only when the drift ends, not while it is being shown.
            SaveData.Instance.Coins += DriftReward;
            DriftReward = 0;
        }
        #endregion
        #region Jump
         // Takeoff: every wheel lacks ground contact and Jump is still false, so lastPos is set
         // once per airborne spell.
         if (!GetComponent<RCC_CarControllerV3>().FrontRightWheelCollider.wheelCollider.GetGroundHit(out hit) &&
             !GetComponent<RCC_CarControllerV3>().FrontLeftWheelCollider.wheelCollider.GetGroundHit(out hit) &&
             !GetComponent<RCC_CarControllerV3>().RearRightWheelCollider.wheelCollider.GetGroundHit(out hit) &&
             !GetComponent<RCC_CarControllerV3>().RearLeftWheelCollider.wheelCollider.GetGroundHit(out hit) && !Jump)
        {
            Jump = true;
            lastPos = transform.position;
        }
        else if (GetComponent<RCC_CarControllerV3>().FrontRightWheelCollider.wheelCollider.GetGroundHit(out hit) ||
             GetComponent<RCC_CarControllerV3>().FrontLeftWheelCollider.wheelCollider.GetGroundHit(out hit) ||
             GetComponent<RCC_CarControllerV3>().RearRightWheelCollider.wheelCollider.GetGroundHit(out hit) ||
             GetComponent<RCC_CarControllerV3>().RearLeftWheelCollider.wheelCollider.GetGroundHit(out hit) && Jump)
        {
            Jump = false;
            // Adds the last measured JumpVal to the totals and pays JumpReward; both are zeroed
            // below, so later passes through this branch add nothing.
            GameManager.Instance.TotalJump += JumpVal;
            if (JumpVal > SaveData.Instance.CarData[GameManager.Instance.CurrentPlayer].BestJump)
            {
                SaveData.Instance.CarData[GameManager.Instance.CurrentPlayer].BestJump = Mathf.RoundToInt(JumpVal);
            }
            JumpVal = 0;
            JumpDist.gameObject.SetActive(false);
            JumpDist.transform.GetChild(1).GetComponent<Text>().text = "0 Coins";
            JumpDist.transform.GetChild(1).gameObject.SetActive(false);
            SaveData.Instance.Coins += JumpReward;
            JumpReward = 0;
        }
        if(Jump)
        {
            // Straight-line distance from the takeoff point, recomputed each airborne frame, so
            // height gained or lost counts too.
            JumpVal = Vector3.Distance(transform.position,lastPos);
            // The readout appears past 5 m and coins past 10 m: a 37.6 m jump shows Good Jump and
            // 38 Coins.
            if(JumpVal>5)
            {
                JumpDist.gameObject.SetActive(true);
                if (JumpVal > 0 && JumpVal <= 50)
                {
                    JumpDist.transform.GetChild(0).GetComponent<Text>().text = "Good Jump";
                }
                else if (JumpVal > 50 && JumpVal <= 100)
                {
                    JumpDist.transform.GetChild(0).GetComponent<Text>().text = "Nice Jump";
                }
                else if (JumpVal > 100 && JumpVal <= 200)
                {
                    JumpDist.transform.GetChild(0).GetComponent<Text>().text = "Awesome Jump";
                }
                else if (JumpVal > 200 && JumpVal <= 300)
                {
                    JumpDist.transform.GetChild(0).GetComponent<Text>().text = "Amazing Jump";
                }

                if (JumpVal > 10)
                {
                    JumpDist.transform.GetChild(1).gameObject.SetActive(true);
                    JumpReward = Mathf.RoundToInt(JumpVal);
                    JumpDist.transform.GetChild(1).GetComponent<Text>().text = JumpReward.ToString() + " Coins";
                }
            }

            JumpDist.text = Mathf.RoundToInt(JumpVal).ToString();
        }
        #endregion
    }
    public void OnCollisionEnter(Collision col)
    {
        if (col.gameObject.CompareTag("Lights"))
        {
            // Objects tagged Lights that the car hits start falling; they need a Rigidbody for
            // this line to work.
            col.gameObject.GetComponent<Rigidbody>().useGravity = true;
        }
    }
    private void FixedUpdate()
    {
        // Treats speed as km/h and converts it to metres per physics step: 72 km/h is 20 m/s, and
        // a 0.02 s fixed step adds 0.4 m.
        GameManager.Instance.TotalDistance += (GetComponent<RCC_CarControllerV3>().speed * 1000 / 3600) * Time.fixedDeltaTime;
    }
}
