using UnityEngine;

namespace RootMotion.FinalIK {
	/// <summary>
	/// Aims a bone at a target.
	/// </summary>
	[AddComponentMenu("Scripts/RootMotion/IK/Aim")]
	public class AimIK : IK {

		#region Public methods
		
		/// <summary>
		/// Returns the IK solver.
		/// </summary>
		public override IKSolver GetIKSolver() {
			// Hands the shared IK base the same solver instance the field holds, typed as
			// IKSolver; returns null if the field is set to null.
			return solver;
		}
	
		/// <summary> 
		/// The IK solver.
		/// </summary>
		public IKSolverAim solver = new IKSolverAim();
		
		#endregion Public methods
	}
}
