// Stands in for the uCPf colour-picker package: images_Loader only names its namespace; the host's
// pick command plays the picker's part.
namespace uCPf { }
