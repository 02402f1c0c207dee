// Page scripts: the branch stylesheet, and the #basicSlider slider of the deluxe menu and the
// single product page.

/** Adds the branch's stylesheet to the page once. */
window.includeCss = function (branchGuid) {
    var href = 'css/' + branchGuid + '.css';
    if (document.querySelector('link[href="' + href + '"]')) return;
    var link = document.createElement('link');
    link.rel = 'stylesheet';
    link.href = href;
    document.head.appendChild(link);
};

var sliderTimer = null;

/** Starts the slider: shows three of the `.MS-content .item` entries and moves on by one every three seconds. */
window.myFunctionInit = function () {
    window.myFunctionClean();
    var first = 0;
    var show = function () {
        var items = document.querySelectorAll('#basicSlider .MS-content .item');
        items.forEach(function (item, index) {
            item.style.display = (index - first + items.length) % items.length < 3 ? '' : 'none';
        });
        first = items.length ? (first + 1) % items.length : 0;
    };
    show();
    sliderTimer = setInterval(show, 3000);
};

/** Stops the slider and shows every item again. */
window.myFunctionClean = function () {
    clearInterval(sliderTimer);
    sliderTimer = null;
    document.querySelectorAll('#basicSlider .MS-content .item').forEach(function (item) {
        item.style.display = '';
    });
};
