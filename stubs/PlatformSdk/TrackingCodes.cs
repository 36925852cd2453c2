// Stand-in for the platform SDK's tracking action codes (Privonex.Tracking): the codes the editor
// sends with a click of the multi-mode module, with only the members the editor uses.
namespace Privonex.Tracking.model
{
    public enum EMultiExecCadF
    {
        multiMode_Delete,
        multiMode_Delete_ReAdd
    }
}
