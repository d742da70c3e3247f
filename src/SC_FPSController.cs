using UnityEngine;

[RequireComponent(typeof(CharacterController))]
public class SC_FPSController : MonoBehaviour
{
    public managerRoot managerRootCounter;

    public Camera playerCamera;
    public float walkingSpeed = 7.5f;
    public float runningSpeed = 11.5f;
    public float jumpSpeed = 8.0f;
    public float gravity = 20.0f;
    public float lookSpeed = 2.0f;
    public float lookXLimit = 45.0f;
    public float bulletSpeed = 8.0f;
    public GameObject bulletOBJ;
    public GameObject rootOBJ;

    public Transform playerOBJ;
    public Transform spawnPoint;
    public Transform spawnRootPoint;

    private CharacterController characterController;

    private Vector3 moveDirection = Vector3.zero;
    private float rotationX = 0;

    [HideInInspector]
    public bool canMove = true;

    // Start is called before the first frame update
    void Start()
    {
        // Replaces any Inspector-assigned manager with the one found in the scene.
        managerRootCounter = FindObjectOfType<managerRoot>();

        characterController = GetComponent<CharacterController>();

        // Lock cursor
        Cursor.lockState = CursorLockMode.Locked;
        Cursor.visible = false;

        //Parece que este codigo hace que nosostros parezcamos nuestra pistola
        spawnPoint.SetParent(playerOBJ, false);
    }

    public AudioSource sfx;
    public AudioSource sfx_jump;

    // Update is called once per frame
    void Update()
    {
        //Para probar si nuestro arma dispara
        if(Input.GetMouseButtonDown(0)) { 
            // The spawn rotation doesn't steer the bullet; bullet.Start pushes it along the
            // camera's facing.
            Instantiate(bulletOBJ, spawnPoint.transform.position, spawnPoint.transform.localRotation);
            sfx.Play();
        }


        // Right click plants a root only while the supply is positive; each plant costs one root.
        if(Input.GetMouseButtonDown(1) && managerRootCounter.maxTotal > 0 && managerRootCounter.rootLimit > 0) { 
            Instantiate(rootOBJ, spawnRootPoint.transform.position, spawnPoint.transform.rotation);

            if(managerRootCounter.rootLimit > 0) {
            managerRootCounter.rootLimit -= 1;
            }

        }

        Vector3 forward = transform.TransformDirection(Vector3.forward);
        Vector3 right = transform.TransformDirection(Vector3.right);
        // Press Left Shift to run
        bool isRunning = Input.GetKey(KeyCode.LeftShift);
        // Vertical input drives forward speed and Horizontal drives sideways, at 7.5 walking or
        // 11.5 running at full input.
        float curSpeedX = canMove ? (isRunning ? runningSpeed : walkingSpeed) * Input.GetAxis("Vertical") : 0;
        float curSpeedY = canMove ? (isRunning ? runningSpeed : walkingSpeed) * Input.GetAxis("Horizontal") : 0;
        // The vertical speed is saved before moveDirection is rebuilt, so a jump or fall keeps
        // going across frames.
        float movementDirectionY = moveDirection.y;
        moveDirection = (forward * curSpeedX) + (right * curSpeedY);

        // Jumping needs isGrounded, which reflects the previous Move call.
        if (Input.GetButton("Jump") && canMove && characterController.isGrounded)
        {
            
            moveDirection.y = jumpSpeed;
            sfx_jump.Play();
        }
        else
        {
            moveDirection.y = movementDirectionY;
        }

        // Apply gravity. Gravity is multiplied by deltaTime twice (once here, and once below
        // when the moveDirection is multiplied by deltaTime). This is because gravity should be applied
        // as an acceleration (ms^-2)
        if (!characterController.isGrounded)
        {
            // At 60 fps with gravity 20, airborne vertical speed drops by about 0.33 each frame.
            moveDirection.y -= gravity * Time.deltaTime;
        }

        // Move the controller
        characterController.Move(moveDirection * Time.deltaTime);

        // Player and Camera rotation
        if (canMove)
        {
            rotationX += -Input.GetAxis("Mouse Y") * lookSpeed;
            // Pitch is clamped to plus or minus lookXLimit (45 by default) and only tilts the
            // camera; yaw below turns the whole body.
            rotationX = Mathf.Clamp(rotationX, -lookXLimit, lookXLimit);
            playerCamera.transform.localRotation = Quaternion.Euler(rotationX, 0, 0);
            transform.rotation *= Quaternion.Euler(0, Input.GetAxis("Mouse X") * lookSpeed, 0);
        }
    }
}
