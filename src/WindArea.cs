/*
 * Wind zone that pushes the player and rollers along a path defined by control points. Objects
 * inside its trigger are kept in affecteeArray, and each physics step each one's ConstantForce is
 * set to WindPower in the path's direction near its position. To find that direction,
 * getPercentageComplete estimates how far along the path the object is by locating the closest
 * control point and a neighbour and projecting onto the line between them; affectTransform then
 * samples the iTween path just ahead of that fraction. Entering and leaving also switch the
 * player's wind controls or the roller's wind settings.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

public partial class WindArea : MonoBehaviour {

    #region - - - - - - Variables - - - - - -
    
    /// <summary>
    /// Magnitude of the force applied along the path direction.
    /// </summary>
    public float WindPower;
    /// <summary>
    /// Needs at least two points; the path runs from index 0 to the last.
    /// </summary>
    public Transform[] SplineControlPoints;
    private List<Transform> affecteeArray = new List<Transform>();
    /// <summary>
    /// Total length of the straight segments between consecutive control points, filled by
    /// setDistances.
    /// </summary>
    private float geometricDistance;
    /// <summary>
    /// Shared by all affectees: a call that finds no intersection reuses the last point found for
    /// whichever object came before.
    /// </summary>
    private Vector2 lastIntersectionPoint = new Vector2();
    private Player myPlayer;
    private GameObject myPlayerObject;
    private Transform myPlayerTransform;
    /// <summary>
    /// When set, the player's wind control on that axis is zeroed through SetControlsInWind.
    /// </summary>
    public bool LimitPlayerOnX;
    public bool LimitPlayerOnY;  
    
    #endregion

    void Awake () {

    }

    /// <summary>
    /// A Player must exist in the scene when the zone starts.
    /// </summary>
    void Start(){
        myPlayer = (Player)FindObjectOfType(typeof(Player));
        myPlayerObject = myPlayer.gameObject;
        myPlayerTransform = myPlayer.transform;

        setDistances();
    }
	
    void FixedUpdate () {
        if (affecteeArray.Count > 0)
        {
            foreach (Transform t in affecteeArray)
            {
                affectTransform(t);
            }
        }
    }

    /// <summary>
    /// Only the player and objects whose names contain Roller are affected; everything else passes
    /// through.
    /// </summary>
    void OnTriggerEnter(Collider newCollider)
    {
        if (newCollider.gameObject == myPlayerObject)
        {
            affecteeArray.Add(myPlayerTransform);
            // Each axis starts at 1 and is set to 0 for a limited axis, e.g. LimitPlayerOnX alone
            // gives (0,1).
            Vector2 windMultiplyer = new Vector2(1,1);
            if (LimitPlayerOnX)
            {
                windMultiplyer.x = 0;
            }

            if (LimitPlayerOnY)
            {
                windMultiplyer.y = 0;
            }
            myPlayer.SetControlsInWind(true, windMultiplyer);
        }
        else if (newCollider.gameObject.name.Contains("Roller"))
        {
            // SetWindSettings runs before the roller is listed so its ConstantForce exists before
            // FixedUpdate writes to it.
            Collectable newRoller = (Collectable)newCollider.gameObject.GetComponent(typeof(Collectable));
            newRoller.SetWindSettings(true, this);
            affecteeArray.Add(newCollider.gameObject.transform);
        }
    }

    void OnTriggerExit(Collider newCollider)
    {
        if (newCollider.gameObject == myPlayerObject)
        {
            // The force is zeroed before removal because nothing writes to it afterwards, so it
            // would otherwise keep pushing.
            myPlayerTransform.constantForce.force = Vector3.zero;
            affecteeArray.Remove(myPlayerTransform);
            myPlayer.SetControlsInWind(false, new Vector2(1, 1));
        }
        else if (newCollider.gameObject.name.Contains("Roller"))
        {
            Collectable newRoller = (Collectable)newCollider.gameObject.GetComponent(typeof(Collectable));
            newCollider.constantForce.force = Vector3.zero;
            affecteeArray.Remove(newCollider.gameObject.transform);
            // Called last, after the force is cleared and the roller unlisted; it removes the
            // ConstantForce and restores the roller's mass.
            newRoller.SetWindSettings(false, this);
        }
    }

    /// <summary>
    /// Draws the control-point path in the scene view.
    /// </summary>
    void OnDrawGizmos()
    {
        iTween.DrawPath(SplineControlPoints, Color.blue);
    }

    void setDistances()
    {
        // Starting from point 0, the first iteration adds nothing; e.g. points (0,0,0), (3,4,0),
        // (3,10,0) give 0+5+6 = 11.
        Vector3 lastTransformPosition = SplineControlPoints[0].position;

        foreach (Transform t in SplineControlPoints)
        {
            geometricDistance += Vector3.Distance(lastTransformPosition, t.position);
            lastTransformPosition = t.position;
        }
    }

    /// <summary>
    /// Requires a ConstantForce on the affectee, as entering the zone ensures for rollers.
    /// </summary>
    void affectTransform(Transform affectee){
        float percentageComplete = getPercentageComplete(affectee.position);
        // The percentage becomes a 0.01 to 0.99 fraction of the path, so the sampled point never
        // sits exactly on an end.
        float pointRatio = Mathf.Clamp((percentageComplete / 100), 0.01f, 0.99f);

        Vector3 point = iTween.PointOnPath(SplineControlPoints, pointRatio);

        float directionDistance = 1;
        // Looks one percent further along the path; the direction from the current point to that
        // one is the wind direction. E.g. 63.6 percent samples 0.636 and 0.646.
        float directionPercentage = Mathf.Clamp(percentageComplete + directionDistance, 0, 100);
        Vector3 futurePoint = iTween.PointOnPath(SplineControlPoints, directionPercentage / 100);

        Vector3 targetedDirection = futurePoint - point;
        targetedDirection.Normalize();

        affectee.constantForce.force = targetedDirection * WindPower;
    }

    /// <summary>
    /// Returns position along the path as a percentage of geometricDistance, using the closest
    /// control point, a chosen neighbour and the point on the line between them nearest the
    /// affectee.
    /// </summary>
    float getPercentageComplete(Vector3 affecteePosition)
    {
        //get the closest Vector3
        int closestIndex;
        GameObject closestObject = getClosestControlPoint(affecteePosition, out closestIndex);
        bool isClosestAdjescentNextPoint;
        // The out flag tells whether the neighbour lies later on the path, which decides below
        // whether distance is added or subtracted.
        GameObject closestAdjescentObject = getClosestAdjescentControlPoint(closestIndex, affecteePosition, out isClosestAdjescentNextPoint);

        Vector2 firstCenter = closestObject.transform.position;
        Vector2 secondCenter = closestAdjescentObject.transform.position;
        float firstDistance = Vector3.Distance(affecteePosition, firstCenter);
        float secondDistance = Vector3.Distance(affecteePosition, secondCenter);


        Vector2 firstPoint;
        Vector2 secondPoint;

        // Both circles pass through the affectee, so the midpoint of their two intersections lies
        // on the line joining the centres; for an affectee in that plane it is the affectee's
        // projection onto that line.
        int howManyIntersections = FindCircleCircleIntersections(firstCenter, firstDistance, secondCenter, secondDistance, out firstPoint, out secondPoint);
        Vector2 intersection = new Vector2();

        // A single touching point is used as is; with none found the previous result is kept.
        if (howManyIntersections == 2)
        {
            intersection.x = (firstPoint.x + secondPoint.x) / 2;
            intersection.y = (firstPoint.y + secondPoint.y) / 2;
            lastIntersectionPoint = intersection;
        }
        else if (howManyIntersections == 1)
        {
            intersection = firstPoint;
            lastIntersectionPoint = intersection;
        }
        else
        {
            intersection = lastIntersectionPoint;
        }

        Debug.DrawLine(affecteePosition, intersection, Color.green);

        
        
        float distanceTraveled = 0;
        // Sums segment lengths from point 0 up to the closest point; index 0 itself adds nothing.
        for (int x = 0; x <= closestIndex; x++)
        {
            if (x > 0)
            {
                distanceTraveled += Vector3.Distance(SplineControlPoints[x].transform.position, SplineControlPoints[x - 1].transform.position);
            }
        }

        // Moves forward or back from the closest point by the projected offset, depending on which
        // side the neighbour lies.
        if (isClosestAdjescentNextPoint)
        {
            distanceTraveled += Vector3.Distance(intersection, firstCenter);
        }
        else
        {
            distanceTraveled -= Vector3.Distance(intersection, firstCenter);
        }
        
        // E.g. with total length 11, closest point 1 at 5 along, and the projection 2 units toward
        // the next point: (100 / 11) * 7 ≈ 63.6.
        float percentageComplete = (100 / geometricDistance) * distanceTraveled;
        
        return percentageComplete;
    }
    
    /// <summary>
    /// Linear search that keeps the first of equally close points, starting from index 0.
    /// </summary>
    GameObject getClosestControlPoint(Vector3 affecteePosition, out int closestIndex)
    {
        GameObject closestObject = SplineControlPoints[0].gameObject;
        float closestDist = getDist(closestObject.transform.position, affecteePosition);
        int i = 0;
        closestIndex = i;

        foreach (Transform t in SplineControlPoints)
        {
            float dist = getDist(t.position, affecteePosition);
            if (dist < closestDist)
            {
                closestDist = dist;
                closestIndex = i;
                closestObject = t.gameObject;
            }
            i++;
        }
        return closestObject;
    }

    /// <summary>
    /// End points have only one neighbour. Inside the path the farther-away neighbour side is
    /// rejected, and ties go to the previous point. If the angle at the affectee between the
    /// closest point and the nearer neighbour is at most 45 degrees, the closest point itself is
    /// returned; otherwise the neighbour is.
    /// </summary>
    GameObject getClosestAdjescentControlPoint(int closestIndex, Vector3 affecteePosition, out bool isClosestAdjescentNextPoint)
    {
        if (closestIndex == 0)
        {
            isClosestAdjescentNextPoint = true;
            return SplineControlPoints[1].gameObject;
        }
        else if (closestIndex == SplineControlPoints.Length - 1)
        {
            isClosestAdjescentNextPoint = false;
            return SplineControlPoints[closestIndex - 1].gameObject;
        }
        else
        {
            if (getDist(SplineControlPoints[closestIndex - 1].position, affecteePosition) > getDist(SplineControlPoints[closestIndex + 1].position, affecteePosition))
            {
                if (getAngleOfPlayer(SplineControlPoints[closestIndex].gameObject.transform.position, SplineControlPoints[closestIndex + 1].gameObject.transform.position, affecteePosition) <= 45)
                {
                    isClosestAdjescentNextPoint = true;
                    return SplineControlPoints[closestIndex].gameObject;
                }
                else
                {
                    isClosestAdjescentNextPoint = true;
                    return SplineControlPoints[closestIndex + 1].gameObject;
                }
            }
            else
            {
                if (getAngleOfPlayer(SplineControlPoints[closestIndex].gameObject.transform.position, SplineControlPoints[closestIndex - 1].gameObject.transform.position, affecteePosition) <= 45)
                {
                    isClosestAdjescentNextPoint = false;
                    return SplineControlPoints[closestIndex].gameObject;
                }
                else
                {
                    isClosestAdjescentNextPoint = false;
                    return SplineControlPoints[closestIndex - 1].gameObject;
                }
            }
        }
    }

    /// <summary>
    /// Angle in degrees at the affectee between the directions to the two points.
    /// </summary>
    float getAngleOfPlayer(Vector3 closestObject, Vector3 adjescentObject, Vector3 affecteePosition)
    {
        Vector3 dirToClosest = closestObject - affecteePosition;
        Vector3 dirToAdjescent = adjescentObject - affecteePosition;
        return Vector3.Angle(dirToClosest, dirToAdjescent);
    }
    
    float getDist(Vector3 pointPosition, Vector3 affecteePosition)
    {
        return Vector3.Distance(pointPosition, affecteePosition);
    }

    /// <summary>
    /// Lets a roller that is being destroyed stop being pushed without passing through
    /// OnTriggerExit.
    /// </summary>
    internal void RemoveFromArray(Transform transformToRemove)
    {
        affecteeArray.Remove(transformToRemove);
    }
}
