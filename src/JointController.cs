/*
 * Adds a joint to one object and connects it to another object's rigidbody, using preset values
 * for the rock and roller joint types. The configurable version allows limited sliding on all
 * three axes with rotation locked. The spring version pulls the bodies back only when their
 * distance leaves a set band. Both return the new joint so the caller can tune it further.
 */
using UnityEngine;

public static class JointController
{

    internal static ConfigurableJoint CreateAndSetValuesOfJoint(GameObject myself, GameObject attacher, GameEnums.JointTypeEnum jointTypeEnum)
    {
        ConfigurableJoint returnJoint = (ConfigurableJoint)myself.AddComponent(typeof(ConfigurableJoint));

        returnJoint.xMotion = ConfigurableJointMotion.Limited;
        returnJoint.yMotion = ConfigurableJointMotion.Limited;
        returnJoint.zMotion = ConfigurableJointMotion.Limited;

        // Rotation is locked on every axis, so the body can only slide within the linear limit.
        returnJoint.angularXMotion = ConfigurableJointMotion.Locked;
        returnJoint.angularYMotion = ConfigurableJointMotion.Locked;
        returnJoint.angularZMotion = ConfigurableJointMotion.Locked;

        SoftJointLimit tempLimit = new SoftJointLimit();
        // Both types use a hard 1-unit limit (spring 0) with damper 10 and differ only in anchor
        // height: 1 for rock, 10 for roller. Any other type keeps the default anchor and axis and
        // gets a default SoftJointLimit.
        if (jointTypeEnum == GameEnums.JointTypeEnum.ConfigurableRock)
        {
            returnJoint.anchor = new Vector3(0, 1, 0);
            returnJoint.axis = new Vector3(0, 0, 1);

            tempLimit.limit = 1;
            tempLimit.spring = 0;
            tempLimit.damper = 10;


        }
        else if (jointTypeEnum == GameEnums.JointTypeEnum.ConfigurableRoller)
        {
            returnJoint.anchor = new Vector3(0, 10, 0);
            returnJoint.axis = new Vector3(0, 0, 1);

            tempLimit.limit = 1f;
            tempLimit.spring = 0;
            tempLimit.damper = 10;
        }

        returnJoint.linearLimit = tempLimit;

        returnJoint.connectedBody = attacher.rigidbody;
        // Anchor and axis are read in world space rather than relative to this object.
        returnJoint.configuredInWorldSpace = true;
        return returnJoint;
    }
    internal static SpringJoint CreateAndSetValuesOfSpringJoint(GameObject myself, GameObject attacher, GameEnums.JointTypeEnum jointTypeEnum)
    {
        SpringJoint returnJoint = (SpringJoint)myself.AddComponent(typeof(SpringJoint));

        // The spring applies no force while the distance stays between minDistance and
        // maxDistance. Rock uses 0.5 to 1.5 with spring 10, and roller uses 1.5 to 3 with spring
        // 15. Any other type keeps the SpringJoint defaults.
        if (jointTypeEnum == GameEnums.JointTypeEnum.ConfigurableRock)
        {
            returnJoint.anchor = Vector3.zero;
            returnJoint.axis = new Vector3(0, 0, 1);

            //The larger the value, the stronger the spring.
            returnJoint.spring = 10;
            returnJoint.damper = 0.2f;
            returnJoint.minDistance = 0.5f;
            returnJoint.maxDistance = 1.5f;
        }
        else if (jointTypeEnum == GameEnums.JointTypeEnum.ConfigurableRoller)
        {
            returnJoint.anchor = Vector3.zero;
            returnJoint.axis = new Vector3(0, 0, 1);

            returnJoint.spring = 15;
            returnJoint.damper = 0.2f;
            returnJoint.minDistance = 1.5f;
            returnJoint.maxDistance = 3;
        }

        returnJoint.connectedBody = attacher.rigidbody;
        return returnJoint;
    }

}
