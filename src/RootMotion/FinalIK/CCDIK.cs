using UnityEngine;

namespace RootMotion.FinalIK {
	/// <summary>
	/// Cyclic Coordinate Descent (CCD) IK solver.
	/// </summary>
	[AddComponentMenu("Scripts/RootMotion/IK/CCD")]
	public class CCDIK : IK {

		#region Public methods
		
		/// <summary>
		/// Returns the IK solver.
		/// </summary>
		public override IKSolver GetIKSolver() {
			// Returns the same instance held in the field, so any settings changed on the CCD
			// solver are the ones the base runs.
			return solver;
		}
		
		/// <summary>
		/// The IK solver.
		/// </summary>
		public IKSolverCCD solver = new IKSolverCCD();
		
		#endregion Public methods
	}
}
