// Stand-in for Final IK's full body biped solver and hand poser: the arm weights and hand
// references the game sets are plain state; nothing is solved.
using UnityEngine;

namespace RootMotion.FinalIK
{
	[System.Serializable]
	public class IKMappingLimb
	{
		public float weight = 1f;
	}

	[System.Serializable]
	public class IKSolverFullBodyBiped
	{
		public IKMappingLimb leftArmMapping = new IKMappingLimb();
		public IKMappingLimb rightArmMapping = new IKMappingLimb();
	}

	[System.Serializable]
	public class BipedReferences
	{
		public Transform leftHand;
		public Transform rightHand;
	}

	public class FullBodyBipedIK : Behaviour
	{
		public IKSolverFullBodyBiped solver = new IKSolverFullBodyBiped();
		public BipedReferences references = new BipedReferences();
	}

	public class HandPoser : Behaviour { }
}
