/*
 * Moves a camera between two poses based on the shared customisation menu state. In the beard,
 * hair and moustache menus, LateUpdate follows target at a damped height. In any other menu state
 * it eases back to the position and angles recorded in Start.
 */
using UnityEngine;

public class EnvironmentCamera : MonoBehaviour
{

    public Transform target;
    public float distance = 10.0f;
    public float height = 5.0f;
    public float heightDamping = 2.0f;
    public float rotationDamping = 3.0f;
    public bool shouldTrack;
    private Vector3 initialCameraPosition;
    private Vector3 initialCameraAngles;
    void LateUpdate()
    {
        if (editPlayerMenuListener.customMenuState == editPlayerMenuListener.customPlayerMenuState.BEARD_MENU || editPlayerMenuListener.customMenuState == editPlayerMenuListener.customPlayerMenuState.HAIR_MENU || editPlayerMenuListener.customMenuState == editPlayerMenuListener.customPlayerMenuState.MOUSTACHE_MENU)
        {
            float wantedRotationAngle = target.eulerAngles.y;
            float wantedHeight = target.position.y + height;
            Vector3 currentRotationAngle = transform.eulerAngles;
            float currentHeight = transform.position.y;
            // Each frame this moves heightDamping × deltaTime of the remaining gap. With 2 and
            // 0.02 s, that is 4% per frame.
            currentHeight = Mathf.Lerp(currentHeight, wantedHeight, heightDamping * Time.deltaTime);
            Quaternion currentRotation = Quaternion.Euler(currentRotationAngle.x, currentRotationAngle.y, currentRotationAngle.z);
            transform.position = target.position;
            // Steps back distance units along the camera's own current facing, not the target's.
            transform.position -= currentRotation * Vector3.forward * distance;
            // Pins x to 0 and swaps in the damped height, so only z is kept from the offset.
            transform.position = new Vector3(0, currentHeight, transform.position.z);
            transform.LookAt(target, Vector3.up);
        }
        else
        {

            // Position eases toward the Start pose at the damped rate, while rotation snaps
            // straight back.
            transform.position = Vector3.Lerp(gameObject.transform.position, initialCameraPosition, heightDamping * Time.deltaTime);
            transform.rotation = Quaternion.Euler(initialCameraAngles.x, initialCameraAngles.y, initialCameraAngles.z);
        }
    }

    void Start()
    {
        initialCameraPosition = gameObject.transform.position;
        initialCameraAngles = transform.eulerAngles;

    }

    void Update()
    {
        transform.rotation = Quaternion.Euler(0, -168f, -3f);
    }


}
