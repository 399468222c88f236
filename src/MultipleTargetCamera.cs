/*
 * Moves and zooms a camera so the player and the enemies near it stay framed. Start adds the
 * "Player" object first and every "Enemy"-tagged object after it. LateUpdate drops destroyed
 * entries. Move then eases the camera toward the centre of the targets' bounds plus an offset and
 * a lead in the player's direction of travel. Zoom widens the field of view as the horizontal
 * spread grows. Targets 15 units or more from the first list entry are left out of both
 * measurements.
 */
using System.Collections.Generic;
using UnityEngine;
 
[RequireComponent(typeof(Camera))]
public class MultipleTargetCamera : MonoBehaviour
{
    public Vector3 offset;
    public float smoothTime = .6f;
 
    public float minZoom = 70f;
    /// <summary>
    /// maxZoom is the narrower field of view, used when targets are close together; minZoom is the
    /// widest.
    /// </summary>
    public float maxZoom = 35f;
    public float zoomLimiter = 10f;

    public float followPlayerDirection = 1.05f;
 
    private List<Transform> targets = new List<Transform>();
 
    private Vector3 velocity;
 
    private Camera cam;

    private CharacterController player_controller; 

    private void Start()
    {
        cam = GetComponent<Camera>();
        player_controller = GameObject.Find("Player").GetComponent<CharacterController>();
        // Finds all Enemy GameObjects and adds them to the targets list_
        // Adds main character to targets list
        GameObject [] enemies = GameObject.FindGameObjectsWithTag("Enemy");
        targets.Add(GameObject.Find("Player").transform);
        foreach(GameObject enemy in enemies)
        {
            targets.Add(enemy.transform);
        }
    }
 
    private void LateUpdate()
    {
        // Enemies destroyed since Start leave the list.
        targets.RemoveAll(t => t == null);
        if (targets.Count == 0)
        {
            return;
        }
 
        Move();
        Zoom();
    }
 
    private void Move()
    {
        Vector3 centerPoint = GetCenterPoint() + offset;
        if(player_controller.velocity.x != 0)
        {
            // With followPlayerDirection at 1.05 and a player moving at 10 units/s on x, the aim
            // point shifts 10.5 units ahead.
            centerPoint.x += player_controller.velocity.x * followPlayerDirection;
        }
 
        transform.position = Vector3.SmoothDamp(transform.position, centerPoint, ref velocity, smoothTime);
    }
 
    private void Zoom()
    {
        // Mathf.Lerp clamps its t. With zoomLimiter at 10, a spread of 5 gives 52.5 degrees, and
        // any spread of 10 or more gives 70.
        float newZoom = Mathf.Lerp(maxZoom, minZoom, GetGreatestDistance() / zoomLimiter);
        // Using deltaTime as the blend factor closes only a small part of the remaining gap each
        // frame instead of snapping.
        cam.fieldOfView = Mathf.Lerp(cam.fieldOfView, newZoom, Time.deltaTime);
    }
 
    private float GetGreatestDistance()
    {
        var bounds = new Bounds(targets[0].position, Vector3.zero);
        for (int i = 0; i < targets.Count; i++)
        {
            // Targets farther than 15f (e.g. a picked up potion or an enemy off screen)
            // are ignored so the distance is not stretched
            if(Vector3.Distance(targets[0].position, targets[i].position) < 15f)
            {
                bounds.Encapsulate(targets[i].position);
            }
        }
 
        return bounds.size.x;
    }
 
    private Vector3 GetCenterPoint()
    {
        if (targets.Count == 1)
        {
            return targets[0].position;
        }
 
        var bounds = new Bounds(targets[0].position, Vector3.zero);
        for (int i = 0; i < targets.Count; i++)
        {
            if(Vector3.Distance(targets[0].position, targets[i].position) < 15f)
            {
                bounds.Encapsulate(targets[i].position);
            }
        }
        return bounds.center;
    }
}
