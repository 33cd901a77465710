using System.Collections.Generic;

/// <summary>
/// Keeps the stack of modal forms. While one is open, only the window of the topmost one is GUI
/// active, and toggles and drop-down lists are told how many are open.
/// </summary>
public class BitFormsManager
{
    private static BitFormsManager _instance;
    private List<BitForm> _modalForms = new List<BitForm>();

    public static BitFormsManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new BitFormsManager();
            }
            return _instance;
        }
    }

    public BitForm TopModalForm
    {
        get { return _modalForms.Count > 0 ? _modalForms[_modalForms.Count - 1] : null; }
    }

    public bool IsModalWindowOpened()
    {
        return _modalForms.Count > 0;
    }

    public void PushModal(BitForm form)
    {
        _modalForms.Add(form);
        UpdateModalCount();
    }

    public void PopModal()
    {
        if (_modalForms.Count > 0)
        {
            _modalForms.RemoveAt(_modalForms.Count - 1);
            UpdateModalCount();
        }
    }

    public void CloseForm(BitForm form)
    {
        if (_modalForms.Remove(form))
        {
            UpdateModalCount();
        }
    }

    private void UpdateModalCount()
    {
        BitToggle.SetIsModalWindow(_modalForms.Count);
        BitDropDownList.SetIsModalWindow(_modalForms.Count);
    }
}
