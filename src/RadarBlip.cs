using UnityEngine;

public class RadarBlip {
	private Vector3 targetPosition;
	private Camera myCam;
	private Vector2 textureSize = new Vector2(16,16);
	private Vector2 cameraBoundSize;
	private int cameraBoundDecrease;
     
     public RadarBlip(Vector3 position, Vector2 cameraBoundSize, int cameraBoundDecrease, Camera _myCam)
     {
          this.targetPosition = position;
		  this.myCam = _myCam;
		  this.cameraBoundSize = cameraBoundSize;
		  this.cameraBoundDecrease = cameraBoundDecrease;
     }
 
     /// <summary>
     /// Get rect for the radarblip, used to draw.
     /// </summary>
     /// <param name="playerPos"></param>
     /// <returns></returns>
     internal Rect GetDrawRect(Vector3 playerPos,out bool shouldBeDrawn)
     {
          Rect retVal = new Rect();
 
          // Now we need to find a bound, which is camera bounds,
          // then find a point where target position and player position
          // intersect with the camera bound, so we can determan
          // where to draw the point
 
          // Create a "imaginary" bound.
          Bounds bound = new Bounds(playerPos, new Vector3(cameraBoundSize.x + cameraBoundDecrease, cameraBoundSize.y + cameraBoundDecrease, 2));
 
          // If the bound contains the radarpos, then there is no reason to draw.
          if (bound.Contains(targetPosition))
          {
			shouldBeDrawn = false;
               return retVal;
          }
		  else
		  {
			shouldBeDrawn = true;
		  }
 
          // Now we find the intersection point between the playerpos and the targetpos
          // and that intersectionpoint is with the bound.
          float dist = 0;
          Ray r = new Ray(playerPos, targetPosition - playerPos);
          bound.IntersectRay(r, out dist);
          Vector3 v = playerPos - targetPosition;
          v.Normalize();
          v *= dist;
 
          // Now, we found the "world position" where the ray hit
          // to draw with unity the gui, we need the screen position.
          Vector2 screenPoint = myCam.WorldToScreenPoint(playerPos + v);
          retVal.x = screenPoint.x - textureSize.x / 2;
          retVal.y = Screen.height - (screenPoint.y + textureSize.y / 2);
          retVal.width = textureSize.x;
          retVal.height = textureSize.y;
 
          return retVal;
     }
}
