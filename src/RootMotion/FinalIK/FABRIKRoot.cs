using UnityEngine;

namespace RootMotion.FinalIK {
	/// <summary>
	/// FABRIK (forward and backward reaching inverse kinematics) root component.
	/// </summary>
	[AddComponentMenu("Scripts/RootMotion/IK/FABRIK Root")]
	public class FABRIKRoot : IK {

		#region Public methods
		
		/// <summary>
		/// Returns the IK solver.
		/// </summary>
		public override IKSolver GetIKSolver() {
			// Exposes the root solver as the general IKSolver type, so the base never needs to
			// know which variant this component holds.
			return solver;
		}
		
		/// <summary>
		/// The IK solver.
		/// </summary>
		public IKSolverFABRIKRoot solver = new IKSolverFABRIKRoot();
		
		#endregion Public Methods
	}
}
