/*
 * An immutable value that pairs a server name with its address.
 */
namespace GallaTor.Common;

public record ServerInformation(string Name, string Address);
