// Stand-in for AjaxControlToolkit's AutoCompleteExtender, which NuGet does not serve here: as a visitor
// types at least MinimumPrefixLength characters into the target box, its script posts
// {prefixText, count} as JSON to ServicePath/ServiceMethod and lists the returned strings under the box.
using System;
using System.Web;
using System.Web.UI;

namespace AjaxControlToolkit
{
    public class AutoCompleteExtender : Control
    {
        /// <summary>
        /// Unlike the toolkit, which waits CompletionInterval (1000 ms by default) after typing
        /// stops, this script posts on every input event.
        /// </summary>
        private const string Script = @"function autoCompleteExtender(id, url, minimumPrefixLength, count) {
    var box = document.getElementById(id), list = document.createElement('ul');
    list.style.cssText = 'position:absolute;margin:0;padding:0;list-style:none;background:#fff;border:1px solid #999;cursor:pointer';
    box.setAttribute('autocomplete', 'off');
    box.parentNode.insertBefore(list, box.nextSibling);
    box.addEventListener('blur', function () { list.innerHTML = ''; });
    box.addEventListener('input', function () {
        var prefix = box.value, request = new XMLHttpRequest();
        list.innerHTML = '';
        if (prefix.length < minimumPrefixLength) return;
        request.open('POST', url);
        request.setRequestHeader('Content-Type', 'application/json; charset=utf-8');
        request.onload = function () {
            if (box.value !== prefix) return;
            list.style.left = box.offsetLeft + 'px';
            list.style.top = box.offsetTop + box.offsetHeight + 'px';
            JSON.parse(request.responseText).d.forEach(function (text) {
                var item = list.appendChild(document.createElement('li'));
                item.textContent = text;
                item.onmousedown = function () { box.value = text; list.innerHTML = ''; };
            });
        };
        request.send(JSON.stringify({ prefixText: prefix, count: count }));
    });
}";

        public string TargetControlID { get; set; }
        public string ServicePath { get; set; }
        public string ServiceMethod { get; set; }
        /// <summary>
        /// Left unset, both are 0 here, where the toolkit defaults to 3 and 10.
        /// </summary>
        public int MinimumPrefixLength { get; set; }
        public int CompletionSetCount { get; set; }

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            Page.ClientScript.RegisterClientScriptBlock(typeof(AutoCompleteExtender), "script", Script, true);
            Page.ClientScript.RegisterStartupScript(typeof(AutoCompleteExtender), ClientID, string.Format("autoCompleteExtender({0}, {1}, {2}, {3});",
                HttpUtility.JavaScriptStringEncode(NamingContainer.FindControl(TargetControlID).ClientID, true),
                HttpUtility.JavaScriptStringEncode(ResolveUrl(ServicePath) + "/" + ServiceMethod, true),
                MinimumPrefixLength, CompletionSetCount), true);
        }
    }
}
