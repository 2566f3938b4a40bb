/*
 * Implementers handle an interaction call given a buttonDown flag.
 */
namespace PritaVo.Interfaces
{
    public interface IInteractable
    {
        void Interact(bool buttonDown);
    }
}
