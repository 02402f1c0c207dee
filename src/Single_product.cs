/*
 * Routable page at /single_product that renders a fixed product view: a page title, a header band
 * with back and settings buttons, a heading with its description, and a related items slider built
 * from five SliderItem components with hardcoded images and names. After the first render it calls
 * the JavaScript function myFunctionInit. It also subscribes to navigation events, so leaving the
 * page runs Dispose, which calls myFunctionClean once and unsubscribes; jsRt being null is the
 * sign that this cleanup has already run.
 */
using System;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Routing;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using System.Threading.Tasks;

namespace GardeTro.UI.Client.Shared;

[Route("/single_product")]
public class Single_product : ComponentBase, IDisposable
{

    /// <summary>
    /// Dispose sets this to null, which marks the component as cleaned up so any later Dispose call
    /// returns early.
    /// </summary>
    [Inject] IJSRuntime jsRt { get; set; }

    [Inject] NavigationManager NavigationManager { get; set; }

    protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
    {
        __builder.OpenComponent<PageTitle>(0);
        // PageTitle takes its text as a ChildContent render fragment, and that text becomes the
        // browser document title.
        __builder.AddAttribute(1, "ChildContent", (RenderFragment)((__builder2) =>
        {
            __builder2.AddContent(2, "Single Product");
        }));
        __builder.CloseComponent();
        __builder.AddMarkupContent(3, "\r\n\r\n");
        __builder.OpenElement(4, "section");
        __builder.AddAttribute(5, "id", "maindelux");
        // This whole header block is fixed markup that depends on no component state, so it goes
        // out as one markup frame.
        __builder.AddMarkupContent(6, "<section id=\"single_pro_body\" style=\"background-image:url('companies/brimetra/images/menu/12.jpg');\"><div class=\"container\"><div class=\"row\"><div class=\"col-2\"><a href=\"sub_menu.php\" class=\"back-btn\"><i class=\"fa fa-chevron-circle-left\" aria-hidden=\"true\"></i></a></div>\r\n\t\t\t\t<div class=\"col-8\"></div>\r\n\t\t\t\t<div class=\"col-2\"><a href=\"#08\" class=\"setting-btn\"><i class=\"fa fa-cog\" aria-hidden=\"true\"></i></a></div></div></div></section>\r\n\r\n\t");
        __builder.OpenElement(7, "section");
        __builder.AddAttribute(8, "id", "single_pro_wrapper");
        __builder.OpenElement(9, "div");
        __builder.AddAttribute(10, "class", "container");
        __builder.AddMarkupContent(11, "<h2>Chicken Burger</h2>\r\n\t\t\t");
        __builder.AddMarkupContent(12, "<p>Coat or marinade chicken thighs and breast to create the perfect filling for juicy burgers. Add toppings like slaw and sauce, Cheese, Cabbages, Onions plus your chosen side dishes, then dig in.</p>\r\n\r\n\t\t\t");
        __builder.OpenElement(13, "div");
        __builder.AddAttribute(14, "id", "menudelux_body");
        __builder.OpenElement(15, "div");
        __builder.AddAttribute(16, "class", "menudelux_body our_specials");
        __builder.AddMarkupContent(17, "<div class=\"row\"><div class=\"col-12 pl-2\"><h3>Related Items</h3></div></div>\r\n\t\t\t\t\t");
        __builder.OpenElement(18, "div");
        __builder.OpenElement(19, "div");
        __builder.AddAttribute(20, "class", "menudelux_list");
        __builder.OpenElement(21, "div");
        __builder.AddAttribute(22, "id", "basicSlider");
        __builder.OpenElement(23, "div");
        __builder.AddAttribute(24, "class", "MS-content");
        // No HashRouteTag is given to any of these five SliderItem components, so each of their
        // anchors gets a null href.
        __builder.OpenComponent<SliderItem>(25);
        __builder.AddAttribute(26, "itemImgFullname", "companies/brimetra/images/menu/2.jpg");
        __builder.AddAttribute(27, "itemShortDesc", "Nasi Goreng");
        __builder.CloseComponent();
        __builder.AddMarkupContent(28, "\r\n\t\t\t\t\t\t\t\t\t");
        __builder.OpenComponent<SliderItem>(29);
        __builder.AddAttribute(30, "itemImgFullname", "companies/brimetra/images/menu/11.jpg");
        __builder.AddAttribute(31, "itemShortDesc", "Burgers");
        __builder.CloseComponent();
        __builder.AddMarkupContent(32, "\r\n\t\t\t\t\t\t\t\t\t");
        __builder.OpenComponent<SliderItem>(33);
        __builder.AddAttribute(34, "itemImgFullname", "companies/brimetra/images/menu/6.jpg");
        __builder.AddAttribute(35, "itemShortDesc", "Fried Rice");
        __builder.CloseComponent();
        __builder.AddMarkupContent(36, "\r\n\t\t\t\t\t\t\t\t\t");
        __builder.OpenComponent<SliderItem>(37);
        __builder.AddAttribute(38, "itemImgFullname", "companies/brimetra/images/menu/8.jpg");
        __builder.AddAttribute(39, "itemShortDesc", "Milkshake");
        __builder.CloseComponent();
        __builder.AddMarkupContent(40, "\r\n\t\t\t\t\t\t\t\t\t");
        __builder.OpenComponent<SliderItem>(41);
        __builder.AddAttribute(42, "itemImgFullname", "companies/brimetra/images/menu/10.jpg");
        __builder.AddAttribute(43, "itemShortDesc", "Cup Cakes");
        __builder.CloseComponent();
        // These nine closes end, in order, MS-content, basicSlider, menudelux_list, the unnamed
        // div, the our_specials div, menudelux_body, container, single_pro_wrapper and maindelux.
        __builder.CloseElement();
        __builder.CloseElement();
        __builder.CloseElement();
        __builder.CloseElement();
        __builder.CloseElement();
        __builder.CloseElement();
        __builder.CloseElement();
        __builder.CloseElement();
        __builder.CloseElement();
    }

    /// <summary>
    /// Each subscription here must be matched by the unsubscribe in Dispose, because the handler
    /// lets NavigationManager keep a reference to this page.
    /// </summary>
    protected override void OnInitialized()
    {
        NavigationManager.LocationChanged += OnLocationChanged;        
    }

    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        // Running only on the first render calls the function once the DOM exists, instead of
        // again on every re-render.
        if (firstRender)
        {
            await jsRt.InvokeVoidAsync("myFunctionInit");
        }
    }

    /// <summary>
    /// Navigation runs the cleanup at once instead of waiting for the framework to dispose the
    /// page; the null guard in Dispose turns the later framework call into a no-op.
    /// </summary>
    private void OnLocationChanged(object sender, LocationChangedEventArgs e)
    {
        Dispose();
    }

    public void Dispose()
    {
        // This guard makes Dispose run its cleanup once: navigation and the framework can both
        // call it, and only the first call gets past this point.
        if (jsRt == null)
        {
            return;
        }

        jsRt.InvokeVoidAsync("myFunctionClean");
        // Clearing the reference is what later calls see as already disposed.
        jsRt = null;

        // Removing the handler stops further navigation events from reaching this instance.
        NavigationManager.LocationChanged -= OnLocationChanged;
    }
}
