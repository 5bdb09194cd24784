/*
 * Drives a bicycle built from Unity wheel colliders and a Rigidbody, using on-screen hold buttons
 * or the Horizontal input axis. Start caches components, lowers the center of mass, finds each
 * button's CycleMobileUI and holds the bike with the full brake. Update turns the boost button
 * into a flag. FixedUpdate then applies boost, throttle, speed-scaled braking, speed-dependent
 * steering and a roll clamp, in that order, with later wheel torques replacing earlier ones. The
 * crash, win and kinematic methods are public entry points that change animator and physics state
 * from outside.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace CycleController {
    public class CycleController : MonoBehaviour
    {

        /// <summary>
        /// Element 0's back collider is the speed reference for every speed calculation, so the
        /// list needs at least one entry.
        /// </summary>
        [SerializeField] private List<WheelInfo> wheels;

        [SerializeField] private Setting _cycleSetting;
        private float paddelSpeed;

        private Rigidbody _rigidbody;

        

        private bool isHit;

        /// <summary>
        /// Only steering switches on this flag; throttle, brake and boost always come from the
        /// buttons.
        /// </summary>
        public bool isMobile;

        /// <summary>
        /// Start sets its local position to the Rigidbody's center of mass.
        /// </summary>
        [SerializeField] private Transform COM;

        /// <summary>
        /// Each object must carry a CycleMobileUI, because Start reads that component from all
        /// five.
        /// </summary>
        [Serializable]
        public class MobileUI
        {
            public GameObject _brakeButton;
            public GameObject _raceButton;
            public GameObject _leftTrun;
            public GameObject _rightTrun;
            public GameObject _boosting;
        }


        /// <summary>
        /// Written each frame in Update and read in FixedUpdate.
        /// </summary>
        private bool boost;
        

        [SerializeField] private Animator _Animator;

        /// <summary>
        /// Rear-wheel speed in km/h from Drive, rounded before the MaxSpeed check.
        /// </summary>
        private float currentSpeed;


        private CycleMobileUI racePaddel;
        private CycleMobileUI brakePaddel;
        private CycleMobileUI boostPaddel;
        private CycleMobileUI leftTrunPaddel;
        private CycleMobileUI rightTrunPaddel;

        private AudioSource _audioSource;
        
        [SerializeField] private AudioClip soundCrash;

        public MobileUI _MobileUI;

        // Start is called before the first frame update
        void Start()
        {
            _audioSource = GetComponent<AudioSource>();
            
            paddelSpeed = 0f;
            _rigidbody = GetComponent<Rigidbody>();

            // Moves the center of mass 0.2 units below the body's origin, which makes it harder
            // for the bike to tip over.
            _rigidbody.centerOfMass = new Vector3(0 , -0.2f , 0);
            
           
            COM.localPosition = _rigidbody.centerOfMass;
            
            _Animator.SetBool("onIdle" , true);
            
            racePaddel  = _MobileUI._raceButton.GetComponent<CycleMobileUI>();
            brakePaddel = _MobileUI._brakeButton.GetComponent<CycleMobileUI>();
            boostPaddel = _MobileUI._boosting.GetComponent<CycleMobileUI>();
            leftTrunPaddel = _MobileUI._leftTrun.GetComponent<CycleMobileUI>();
            rightTrunPaddel = _MobileUI._rightTrun.GetComponent<CycleMobileUI>();
            // The bike starts braked until throttle or boost calls Brake(0).
            Brake(_cycleSetting.brake);
        }

        // Update is called once per frame
        void Update()
        {
            // The button value decays instead of dropping to zero, so boost stays on briefly after
            // release.
            if (boostPaddel.input>0)
            {
                    boost = true;
            }
            else
            {
                boost = false;
            }
                
        }


        private void FixedUpdate()
        {
            
            // Once playCrashAnimation sets this flag, no control runs, and the wheels keep their
            // last torques.
            if (_Animator.GetBool("crash")) return;
            
            float throttle = racePaddel.input;


            // Below 10 m/s (36 km/h), boost adds 3 m/s² forward and drives at full throttle.
            if (boost)
            {
                _Animator.SetFloat( "Speed" , 1);
                if (_rigidbody.velocity.magnitude < 10)
                {
                    _rigidbody.AddRelativeForce(new Vector3(0, 0, 3.00f),ForceMode.Acceleration);
                }
                Brake(0);
                Drive(1);

            }
            // With boost also active, this second Drive replaces its torque with the
            // throttle-scaled value.
            if (throttle > 0.0f)
            {
                _Animator.SetBool("onIdle" , false);
                Brake(0);
                Drive(throttle);
            }

            float brake = brakePaddel.input;
            // Runs after the drive steps so its torque replaces the zero brake they set. Holding
            // throttle and brake together applies both motor and brake torque.
            if (brake > 0)

            {
                // Wheel speed in km/h with radius in metres: rpm 100 and radius 0.35 give
                // 2π·100·0.35·60/1000 ≈ 13.2. Brake torque grows with speed either way and is zero
                // when the wheel is still.
                float currentSpeed = (2 * Mathf.PI * wheels[0].backWheelCollider.rpm * wheels[0].backWheelCollider.radius * 60) / 1000;
                Brake(_cycleSetting.brake*Mathf.Abs(currentSpeed));
            }
                

            // Velocity in km/h, as MaxSpeed. Lerp clamps the factor to 0–1. With MaxSpeed 36 and
            // velocity 5 m/s, a min angle of 30 and a max of 10 give 20 degrees; above MaxSpeed the
            // max angle holds.
            float normalizerFactor = _rigidbody.velocity.magnitude*3.6f/_cycleSetting.MaxSpeed;
            
            float FinalAngel = Mathf.Lerp(_cycleSetting.minSpeedSteerAngel, _cycleSetting.maxSpeedSteerAngel, normalizerFactor);
            
            
            if (isMobile)
            {
                // Each button ranges from 0 to 1, so the input runs from -1 to 1 with right
                // positive. For example, right at 1 and left at 0.4 give 0.6 of the angle.
                float input = rightTrunPaddel.input - leftTrunPaddel.input;
                FinalAngel = FinalAngel * input;
                Steer(FinalAngel);
            }
            else
            {
                float input = Input.GetAxis("Horizontal");
                FinalAngel = FinalAngel * input;
                Steer(FinalAngel);
            }
            
            
            BalancingCycle();
        }

        /// <summary>
        /// Sets the same torque on the front and back colliders of every entry. At exactly zero
        /// rear rpm it also switches the animator to idle and mutes the audio.
        /// </summary>
        private void Brake(float brake)
        {
            
            
            float speed = (2 * Mathf.PI * wheels[0].backWheelCollider.rpm * wheels[0].backWheelCollider.radius * 60) / 1000;
            if (speed == 0)
            {
                _Animator.SetBool("RideLoop_Medium_01", false);
                _Animator.SetBool("onIdle" , true);
                _audioSource.pitch = 0;
            }


            if (wheels[0].backWheelCollider.brakeTorque < 0)
            {
                foreach (var wheel in wheels)
                {
                    wheel.frontWheelCollider.brakeTorque = 0;
                    wheel.backWheelCollider.brakeTorque  = 0;
                }
            }

            foreach (var wheel in wheels)
            {
                wheel.backWheelCollider.brakeTorque  = brake;
                wheel.frontWheelCollider.brakeTorque = brake;
            }
        }

        /// <summary>
        /// The speed argument is a throttle factor that scales PadelPower. Only the rear colliders
        /// get motor torque, while both wheels get their visuals updated.
        /// </summary>
        private void Drive(float speed)
        {
            
            currentSpeed = (2 * Mathf.PI * wheels[0].backWheelCollider.radius * wheels[0].backWheelCollider.rpm  * 60) / 1000;
            

            // Speed and pitch use km/h times the step time. At 10 km/h and 0.02 s this gives 0.2,
            // which the clamp raises to a pitch of 0.3.
            _Animator.SetFloat( "Speed" , currentSpeed * Time.deltaTime);

            if (currentSpeed > 0)
            {
                _audioSource.pitch = Mathf.Clamp(currentSpeed*Time.deltaTime , 0.3f ,3f);
            }
            else
            {
                _audioSource.pitch = 0;
            }

            // Rounding can trip the limit early: 35.6 rounds to 36, which meets a MaxSpeed of 36.
            currentSpeed = (float) Math.Round(currentSpeed);
            // Below 0.5 m/s, an extra 2 m/s² forward push helps the bike start moving.
            if (_rigidbody.velocity.magnitude < 0.5)
            {
                _rigidbody.AddRelativeForce(new Vector3(0, 0, 2.00f),ForceMode.Acceleration);
      
            }
            

            // At the limit this step gives zero motor torque and applies the full brake.
            if (currentSpeed >= _cycleSetting.MaxSpeed)
            {
               speed = 0;
         
                Brake(_cycleSetting.brake);
                Debug.Log("controlling speed limit");
            }

            foreach (var wheel in wheels)
            {
              
                wheel.backWheelCollider.motorTorque =  _cycleSetting.PadelPower * speed;
              
                
                UpdateWheelVisual(wheel.frontWheelCollider, wheel.frontWheelTransforms);
                UpdateWheelVisual(wheel.backWheelCollider, wheel.backWheelTransforms);
            }
        }
        
        
        /// <summary>
        /// Copies only the rotation. The pose's position is dropped, so suspension travel does not
        /// move the mesh.
        /// </summary>
        private void UpdateWheelVisual(WheelCollider _Collider , Transform wheel)
        {
            Vector3 position;
            Quaternion rot;
            _Collider.GetWorldPose(out position , out rot);
            wheel.rotation = rot;

        }


        /// <summary>
        /// Turn flags switch on only beyond ±0.5 degrees, so near-straight steering plays the plain
        /// riding loop.
        /// </summary>
        private void Steer(float angel)
        {
            
            _Animator.SetBool("RideLoop_Medium_01" , true);
            _Animator.SetBool("leftTurn" , false);
            
            
            _Animator.SetBool("rightTurn" , false);
            
            

            if (angel > 0.5)
            {
                _Animator.SetBool("rightTurn" , true);
            }
            if (angel < -0.5)
            {
                _Animator.SetBool("leftTurn" , true);
            }
            
            
            foreach (var wheel in wheels)
            {
                wheel.frontWheelCollider.steerAngle = angel;
            }
            
        }

        private void BalancingCycle()
        {
            
            Vector3 rot = transform.localEulerAngles;
            
            


            // Maps Unity's 0–360 Euler z to a signed angle. For example, 350 becomes -10, and 200
            // becomes -160, which the clamp below turns into -20.
            float roll = rot.z > 180 ? rot.z - 360 : rot.z;
            float limitedRoll = Mathf.Clamp(roll, -20, 20);

            // Pitch and yaw are kept; only the roll angle is limited to ±20 degrees.
            transform.localEulerAngles = new Vector3(rot.x,rot.y,limitedRoll);

            // Assigning constraints replaces any other freeze flags with Z rotation alone. Nothing
            // in this class clears it again.
            if (transform.localEulerAngles.z == 0)
            {
                _rigidbody.constraints = RigidbodyConstraints.FreezeRotationZ;
                
            }
        }

        /// <summary>
        /// Setting crash stops the control in FixedUpdate. The clip plays once at the current
        /// position, separate from the looping source.
        /// </summary>
        public void playCrashAnimation()
        {
            _Animator.SetBool("crash" , true);
            _audioSource.pitch = 1;
            AudioSource.PlayClipAtPoint(soundCrash , transform.position);
        }

        /// <summary>
        /// Stops the body once and mutes the audio. The Win flag does not stop FixedUpdate from
        /// applying forces.
        /// </summary>
        public void winAnimation()
        {
            _Animator.SetBool("Win" , true);
            _rigidbody.velocity = Vector3.zero;
            _audioSource.pitch = 0;
        }

        public void setKinematicTrue()
        {
            _rigidbody.isKinematic = true;
        }
    }

    /// <summary>
    /// The ranges limit only the Inspector sliders. MaxSpeed is in km/h, compared with both wheel
    /// speed and body velocity.
    /// </summary>
    [Serializable]
    public class Setting
    {
        [Range(0 ,2000)] [SerializeField] public float MaxSpeed;
        [Range(0 ,2000)] [SerializeField] public int PadelPower;
        [Range(0 ,1000)] [SerializeField] public int RPM;
        [Range(0 ,200)]  [SerializeField] public int brake;
        [Range(0 ,90)]   [SerializeField] public int maxSpeedSteerAngel;
        [Range(0 ,90)]   [SerializeField] public int minSpeedSteerAngel;
        [Range(0 ,100)]  [SerializeField] public int MaxSpeedforMaxSteer;
        [Range(0 ,50)]   [SerializeField] public float rotationSpeed;
    }

    /// <summary>
    /// Both colliders take the same brake torque, and only the back one takes motor torque.
    /// </summary>
    [Serializable]

    public class WheelInfo
    {
        [SerializeField] public WheelCollider frontWheelCollider;
        [SerializeField] public WheelCollider backWheelCollider;

        [SerializeField] public Transform frontWheelTransforms;
        [SerializeField] public Transform backWheelTransforms;
    }
}
