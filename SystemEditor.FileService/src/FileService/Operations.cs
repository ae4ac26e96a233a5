/*
 * Operation kinds with explicit values, so reordering the members does not change any code.
 */
namespace SystemEditor.FileService
{
    public enum Operations
    {
        Copy = 0xCA,
        Move = 0xCB,
        Delete = 0xCD
    }
}
