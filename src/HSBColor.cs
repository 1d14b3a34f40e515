/*
 * Stores a colour as hue, saturation, brightness and alpha, each on a 0 to 1 scale, and converts
 * to and from Unity's Color with the usual HSV formulas. FromColor and ToColor are the two
 * directions, and the other constructor and ToColor() call them. Lerp blends two values along the
 * shorter way round the hue circle.
 */
using UnityEngine;

[System.Serializable]
public struct HSBColor
{
    /// <summary>
    /// Hue is a fraction of a full turn, so 0.5 means 180 degrees.
    /// </summary>
    public float h;
    public float s;
    public float b;
    public float a;
 
    public HSBColor( float h, float s, float b, float a )
    {
        this.h = h;
        this.s = s;
        this.b = b;
        this.a = a;
    }
 
    public HSBColor( float h, float s, float b )
    {
        this.h = h;
        this.s = s;
        this.b = b;
        this.a = 1f;
    }
 
    public HSBColor( Color col )
    {
        HSBColor temp = FromColor(col);
        h = temp.h;
        s = temp.s;
        b = temp.b;
        a = temp.a;
    }
 
    public static HSBColor FromColor( Color color )
    {
        HSBColor ret = new HSBColor( 0f, 0f, 0f, color.a );
 
        float r = color.r;
        float g = color.g;
        float b = color.b;
 
        float max = Mathf.Max( r, Mathf.Max( g, b ));
 
        // Pure black returns hue and saturation of 0 at once, which also avoids dividing by a zero
        // max.
        if (max <= 0)
        {
            return ret;
        }
 
        float min = Mathf.Min( r, Mathf.Min( g, b ));
        float dif = max - min;
 
        // Hue depends on which channel is largest. For (1, 0.5, 0), red is max, min is 0 and dif
        // is 1, so the last branch gives 0.5 * 60 = 30 degrees, stored as about 0.083 with s 1 and
        // b 1.
        if ( max > min )
        {
            if ( g == max )
            {
                ret.h = (b - r) / dif * 60f + 120f;
            }
            else if ( b == max )
            {
                ret.h = (r - g) / dif * 60f + 240f;
            }
            else if (b > g)
            {
                // With red max and blue above green, 360 is added to stay positive: (1, 0, 0.5)
                // gives -30 + 360 = 330 degrees.
                ret.h = (g - b) / dif * 60f + 360f;
            }
            else
            {
                ret.h = (g - b) / dif * 60f;
            }
            if (ret.h < 0)
            {
                ret.h = ret.h + 360f;
            }
        }
        else
        {
            ret.h = 0;
        }
 
        ret.h *= 1f/360f;
        ret.s = (dif / max) * 1f;
        ret.b = max;
 
        return ret;
    }
 
    public static Color ToColor( HSBColor hsbColor )
    {
        float r = hsbColor.b;
        float g = hsbColor.b;
        float b = hsbColor.b;
        if (hsbColor.s != 0)
        {
            float max = hsbColor.b;
            float dif = hsbColor.b * hsbColor.s;
            float min = hsbColor.b - dif;
 
            float h = hsbColor.h * 360f;
 
            // Each 60-degree sector holds one channel at max and one at min, and ramps the third.
            // For hue 30/360, s 1 and b 1, r is 1, g is 30/60 = 0.5 and b is 0, which rebuilds (1,
            // 0.5, 0).
            if (h < 60f)
            {
                r = max;
                g = h * dif / 60f + min;
                b = min;
            }
            else if (h < 120f)
            {
                r = -(h - 120f) * dif / 60f + min;
                g = max;
                b = min;
            }
            else if (h < 180f)
            {
                r = min;
                g = max;
                b = (h - 120f) * dif / 60f + min;
            }
            else if (h < 240f)
            {
                r = min;
                g = -(h - 240f) * dif / 60f + min;
                b = max;
            }
            else if (h < 300f)
            {
                r = (h - 240f) * dif / 60f + min;
                g = min;
                b = max;
            }
            else if (h <= 360f)
            {
                r = max;
                g = min;
                b = -(h - 360f) * dif / 60 + min;
            }
            else
            {
                // A hue above 1 (beyond 360 degrees) yields black, keeping only the alpha.
                r = 0;
                g = 0;
                b = 0;
            }
        }
 
        return new Color( Mathf.Clamp01(r),Mathf.Clamp01(g),Mathf.Clamp01(b),hsbColor.a );
    }
 
    public Color ToColor()
    {
        return ToColor( this );
    }
 
    public override string ToString ()
    {
        return "H:" + h + " S:" + s + " B:" + b;
    }
 
    public static HSBColor Lerp( HSBColor a, HSBColor b, float t )
    {
		// If either end has zero brightness, the other end's hue and saturation are used, so a
		// fade to or from black keeps one colour.
		float h,s;
        
		//check special case were a or b is gray
		if(a.b == 0){ //gray to color
			h = b.h;
			s = b.s;
		}else if(b.b == 0){ //color to gray
			h = a.h;
			s = a.s;
		}
		else{
        	// When both ends are bright, a zero-saturation end takes the other end's hue, while
        	// saturation still blends.
        	if(a.s == 0){ h = b.h; }
			else if(b.s == 0){ h = a.h;}
			else{
				// works around the hue interpolation issue
		        float angle = Mathf.LerpAngle( a.h * 360f, b.h * 360f, t );
		        // LerpAngle takes the shorter arc: from 300 to 20 degrees at t 0.5 it gives 340
		        // rather than 160. These loops fold the result into 0 to 360 before it is divided
		        // back to a fraction.
		        while( angle < 0f )
		            angle += 360f;
		        while( angle > 360f)
		            angle -= 360f;
        		h = angle / 360f;
			}    
	        s = Mathf.Lerp( a.s, b.s, t );
		}

        return new HSBColor(
                h,
                s,
                Mathf.Lerp( a.b, b.b, t ),
                Mathf.Lerp( a.a, b.a, t )
            );
    }
}
