/*
 * Numbers the six template address parts, scheme 0 through template name 5.
 */
namespace CommonComponents.Templates
{
    public enum TemplateAddressParts
    { 
        Scheme = 0,
        Host = 1,
        ContainerName = 2,
        ContainerType = 3,
        ContainerVersion = 4,
        TemplateName = 5
    }
}
