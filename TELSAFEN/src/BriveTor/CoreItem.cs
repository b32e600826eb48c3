/*
 * An empty subclass of ARMWrapper.SubItem from which JointInput derives.
 */
namespace BriveTor
{
    public class CoreItem : ARMWrapper.SubItem
    {
    }
}
