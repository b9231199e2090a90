using UnityEngine;

namespace RootMotion.FinalIK {
	/// <summary>
	/// FABRIK (forward and backward reaching inverse kinematics) implementation.
	/// </summary>
	[AddComponentMenu("Scripts/RootMotion/IK/FABRIK")]
	public class FABRIK : IK {

		#region Public methods
		
		/// <summary>
		/// Returns the IK solver.
		/// </summary>
		public override IKSolver GetIKSolver() {
			// The field starts as a new IKSolverFABRIK, so this only returns null if something
			// later assigns null to the field.
			return solver;
		}
		
		/// <summary>
		/// The IK solver.
		/// </summary>
		public IKSolverFABRIK solver = new IKSolverFABRIK();

		#endregion Public methods
	}
}
