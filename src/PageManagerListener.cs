using UnityEngine;

public interface PageManagerListener {
    PageSetup GetPageSetup(int pageNum);
    void OnCreatePage(PageControl pc);
    void OnHalfFlipped(PageControl pc);
    bool OnPageFlipped(PageControl pc);
}
