/*
 * Stage key and description with two double-valued numbers, TargetAge and ProbabilityClose,
 * holding no logic.
 */
namespace ObviLix.Fields
{
    public class CurrentSalesStage
    {
        public string Key { get; set; }

        public string Description { get; set; }

        public double TargetAge { get; set; }

        public double ProbabilityClose { get; set; }
    }
}
