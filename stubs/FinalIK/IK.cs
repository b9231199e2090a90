// Stand-in for Final IK (RootMotion.FinalIK), not the library: only the base types that the
// project's four IK components call. The solvers' mathematics is the library's and is not here.
using UnityEngine;

namespace RootMotion.FinalIK
{
    /// <summary>
    /// The base of the IK components: each hands its own solver through GetIKSolver.
    /// </summary>
    public abstract class IK : MonoBehaviour
    {
        public abstract IKSolver GetIKSolver();
    }

    public class IKSolver { }
    public class IKSolverAim : IKSolver { }
    public class IKSolverCCD : IKSolver { }
    public class IKSolverFABRIK : IKSolver { }
    public class IKSolverFABRIKRoot : IKSolver { }
}
